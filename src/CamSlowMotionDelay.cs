/*
 * Lowers the global time scale to _slowTimeScale, then sets it back to 1 after the given delay.
 */
using System.Collections;
using UnityEngine;

namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 摄像机上的慢动作：放慢游戏时间，delay 秒后恢复
    /// </summary>
    public class CamSlowMotionDelay : MonoBehaviour
    {
        [SerializeField]
        private float _slowTimeScale = 0.2f;

        public void StartSlowMotionDelay(float delay)
        {
            StartCoroutine(SlowMotion(delay));
        }

        private IEnumerator SlowMotion(float delay)
        {
            Time.timeScale = _slowTimeScale;
            // WaitForSeconds counts scaled time, so at 0.2 a delay of 1 lasts about 5 real
            // seconds. The scale is then set to 1, not to whatever it was before.
            yield return new WaitForSeconds(delay);
            Time.timeScale = 1f;
        }
    }
}
