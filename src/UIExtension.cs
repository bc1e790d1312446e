using UnityGameFramework.Runtime;

namespace ThreeKingdomsZhaoyun
{
    public static class UIExtension
    {
        /// <summary>
        /// 按界面编号打开界面，资源名即编号的名字
        /// </summary>
        public static int OpenUIForm(this UIComponent uiComponent, UIFormId uiFormId, object userData)
        {
            return uiComponent.OpenUIForm(uiFormId.ToString(), userData);
        }
    }
}
