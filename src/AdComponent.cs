/*
 * Forwards ad and Android-side requests to the Java object from AdUtility, calling the Java method
 * with the same name for each one. Results come back as messages to NativeMsgReceiver, not as
 * return values.
 */
using UnityEngine;

namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 广告和安卓端功能：每个调用都交给当前的安卓 Activity
    /// </summary>
    public class AdComponent : MonoBehaviour
    {
        /// <summary>
        /// Asked of AdUtility on every read; not cached.
        /// </summary>
        public bool IsFreeApp
        {
            get
            {
                return AdUtility.IsFreeApp();
            }
        }

        /// <summary>
        /// 播放激励视频，奖励结果由安卓端发给 NativeMsgReceiver
        /// </summary>
        public void ShowRewardedVideoAd(string adId)
        {
            // Returns at once. NativeMsgReceiver acts only on the reward ids "Setting.ReLife" and
            // 10001.
            AdUtility.GetAndroidJavaObject().Call("ShowRewardedVideoAd", adId);
        }

        public void ShowInterstitialAd()
        {
            AdUtility.GetAndroidJavaObject().Call("ShowInterstitialAd");
        }

        public void Quit()
        {
            AdUtility.GetAndroidJavaObject().Call("Quit");
        }

        public void ContactCustomerService()
        {
            AdUtility.GetAndroidJavaObject().Call("ContactCustomerService");
        }

        public void PrivacyPolicy()
        {
            AdUtility.GetAndroidJavaObject().Call("PrivacyPolicy");
        }
    }
}
