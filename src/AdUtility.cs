/*
 * IsFreeApp reports true only when the "AppVersion" data node holds "0". GetAndroidJavaObject
 * fetches Unity's current Android activity on first use and keeps it in a static field for later
 * calls.
 */
using UnityEngine;
using UnityGameFramework.Runtime;

namespace ThreeKingdomsZhaoyun
{
    public static class AdUtility
    {
        private static AndroidJavaObject _currentActivity;
        public static bool IsFreeApp()
        {
            return "0".Equals((string)GameEntry.DataNode.GetData<VarString>("AppVersion"));
        }
        internal static AndroidJavaObject GetAndroidJavaObject()
        {
            if (_currentActivity == null)
            {
                //获取当前Unity Acitvity的上下文对象
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                _currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            return _currentActivity;
        }
    }
}
