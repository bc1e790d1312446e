/*
 * Confirmation dialog. Refresh sets the message, the button labels and optional callbacks. Each
 * button plays the click sound and invokes its callback if one was set. Sure closes with Close()
 * and cancel with Close(true).
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ThreeKingdomsZhaoyun
{
    public class TipsForm : UGuiForm
    {
        [SerializeField]
        private Text _tipsText;
        [SerializeField]
        private Text _sureButtonText;
        [SerializeField]
        private Text _cancelButtonText;

        private UnityAction _sureBtnEvent;
        private UnityAction _cancelBtnEvent;
        /// <summary>
        /// Adds nothing beyond the base update.
        /// </summary>
        protected override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);
        }

        public void OnSureBtnClick()
        {
            PlayUISound(UISoundId.Button);
            _sureBtnEvent?.Invoke();
            Close();
        }
        public void OnCancelBtnClick()
        {
            PlayUISound(UISoundId.Button);
            _cancelBtnEvent?.Invoke();
            Close(true);// 直接关闭
        }
        //给外部调用的 刷新 显示 
        public void Refresh(string tips, string sureBtnText = "确认观看", UnityAction sureBtnEvent = null, string cancelBtnText = "无需解锁", UnityAction cancelBtnEvent = null)
        {
            //更新界面 文字
            _sureButtonText.text = sureBtnText;
            _tipsText.text = tips;
            // A null callback leaves the button only playing the sound and closing the form.
            _sureBtnEvent = sureBtnEvent;
            _cancelBtnEvent = cancelBtnEvent;
            _cancelButtonText.text = cancelBtnText;
        }
    }
}
