using UnityGameFramework.Runtime;

namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 界面基类
    /// </summary>
    public abstract class UGuiForm : UIFormLogic
    {
        public void Close()
        {
            Close(false);
        }

        /// <summary>
        /// 关闭界面；没有淡出效果，两种关闭都立即关闭
        /// </summary>
        public void Close(bool ignoreFade)
        {
            GameEntry.UI.CloseUIForm(UIForm);
        }

        public void PlayUISound(UISoundId uiSoundId)
        {
            GameEntry.Sound.PlayUISound(uiSoundId);
        }
    }
}
