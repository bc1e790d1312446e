/*
 * Story-mode level form. It must be opened with the ProcedureMenu as userData, starts the game
 * through it when the start button is pressed, and then closes itself.
 */
namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 剧情模式的关卡界面
    /// </summary>
    public class LevelForm : UGuiForm
    {
        private ProcedureMenu procedureMenu;

        protected override void OnOpen(object userData)
        {
            base.OnOpen(userData);
            // Any other userData makes this cast throw.
            procedureMenu = (ProcedureMenu)userData;
        }

        protected override void OnClose(object userData)
        {
            base.OnClose(userData);
            // Dropped on close, so a closed form holds no menu reference.
            procedureMenu = null;
        }

        public void OnStartBtnClick()
        {
            procedureMenu.StartGame();
            Close(true);
        }
    }
}
