/*
 * Small tip dialog. Refresh sets the text and callbacks. Sure only plays the sound and invokes its
 * callback, and it leaves the form open. The form closes on cancel or whenever an
 * EventCloseTipsSmallFormArgs event fires, and it listens for that event only between OnOpen and
 * OnClose.
 */
using GameFramework.Event;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ThreeKingdomsZhaoyun
{
    public class TipsSmallForm : UGuiForm
    {
        [SerializeField]
        private Text _tipsText;
        [SerializeField]
        private Text _sureButtonText;

        private UnityAction _sureBtnEvent;
        private UnityAction _cancelBtnEvent;


        protected override void OnOpen(object userData)
        {
            base.OnOpen(userData);
            // Lets other code close this form by firing the event; this subscription is paired
            // with the unsubscribe in OnClose.
            GameEntry.Event.Subscribe(EventCloseTipsSmallFormArgs.EventId, OnCloseThis);
        }

        protected override void OnClose(object userData)
        {
            base.OnClose(userData);
            GameEntry.Event.Unsubscribe(EventCloseTipsSmallFormArgs.EventId, OnCloseThis);
        }
        public void OnSureBtnClick()
        {
            PlayUISound(UISoundId.Button);
            // The form stays open after sure; the callback, or the close event, must dismiss it.
            _sureBtnEvent?.Invoke();
        }
        public void OnCancelBtnClick()
        {
            PlayUISound(UISoundId.Button);
            _cancelBtnEvent?.Invoke();
            Close(true);// 直接关闭
        }


        private void OnCloseThis(object sender, GameEventArgs e)
        {
            // A direct cast throws on a different event type; only a null event is filtered out
            // below.
            EventCloseTipsSmallFormArgs ne = (EventCloseTipsSmallFormArgs)e;
            if (ne == null)
            {
                return;
            }

            Close(true);
        }

        //给外部调用的 刷新 显示 
        public void Refresh(string tips, string sureBtnText = "", UnityAction sureBtnEvent = null, UnityAction cancelBtnEvent = null)
        {
            //更新界面 文字
            _sureButtonText.text = sureBtnText;
            _tipsText.text = tips;
            _sureBtnEvent = sureBtnEvent;
            // Unlike TipsForm, this form has no cancel label to set.
            _cancelBtnEvent = cancelBtnEvent;
        }
    }
}
