/*
 * Starts a delayed slow motion by adding a CamSlowMotionDelay to the main camera, or reusing the
 * one already there, and passing it the delay.
 */
using UnityEngine;

namespace ThreeKingdomsZhaoyun
{
    public static class CamSlowMotionDelayUtility
    {
        public static void CamSlow(float delay)
        {
            var cam = Camera.main;
            //绑定到摄像机上
            var action = cam.gameObject.GetOrAddComponent<CamSlowMotionDelay>();
            action.StartSlowMotionDelay(delay);
        }
    }
}
