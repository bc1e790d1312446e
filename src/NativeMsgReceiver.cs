/*
 * Takes messages from the Android side and grants rewarded-video rewards by ad id. The revive id
 * revives the player given to SetPlayer and closes the revive tips. Id 10001 sets and saves the
 * unlock flag. Other ids are ignored.
 */
using GameFramework;
using ThreeKingdomsZhaoyun;
using UnityEngine;

namespace PublicComponentCenter
{
    /// <summary>
    /// 接收安卓端发来的消息：激励视频播放完成后发放奖励
    /// </summary>
    public class NativeMsgReceiver : MonoBehaviour
    {
        /// <summary>
        /// Static, so the last player passed in is the one revived. SetPlayer must be called before
        /// a revive reward arrives.
        /// </summary>
        private static Player s_Player;

        public static void SetPlayer(Player player)
        {
            s_Player = player;
        }

        /// <summary>
        /// 激励视频奖励，参数为播放时的广告编号
        /// </summary>
        public void OnRewardedVideoAdRewarded(string adId)
        {
            if (adId == "Setting.ReLife")
            {
                // 原地复活并关闭复活提示
                s_Player.ReLife();
                GameEntry.Event.Fire(this, ReferencePool.Acquire<EventCloseTipsSmallFormArgs>());
            }
            else if (adId == 10001.ToString())
            {
                // 解锁无尽模式
                GameEntry.Setting.SetBool("Setting.IsUnlock", true);
                // Saved at once so the unlock outlasts a restart.
                GameEntry.Setting.Save();
            }
        }
    }
}
