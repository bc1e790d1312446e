/*
 * Main menu form. On init it shows the opening gift panel when the app is not free and not on the
 * Hw platform, and picks the title sprite by platform. On open it takes the ProcedureMenu from
 * userData, reads the music-muted setting and applies it. Button handlers set the game mode on the
 * procedure and open the level form or start survival, and they toggle and save music. They also
 * walk a three-step gift sequence and forward ad, quit, service and privacy actions to the Ad
 * component. The open-success subscription is added in OnOpen and removed in OnClose.
 */
using GameFramework.DataTable;
using GameFramework.Event;
using GameFramework;
using PublicComponentCenter;
using UnityEngine;
using UnityEngine.UI;
using UnityGameFramework.Runtime;

namespace ThreeKingdomsZhaoyun
{
    public class MenuForm : UGuiForm
    {
        public Sprite[] Sprites;
        public Image MusicImage;
        /// <summary>
        /// Mirrors the saved "Setting.MusicMuted" flag, inverted; it is reloaded on every open.
        /// </summary>
        private bool isPlayMusic = true;

        /// <summary>
        /// Valid only between OnOpen and OnClose; the mode buttons dereference it.
        /// </summary>
        private ProcedureMenu procedureMenu;
        public GameObject ExitGameBtn;
        [SerializeField]
        private Image _titleImage;
        [SerializeField]
        [Tooltip("0-进击的赵云，1-狂战三国")]
        private Sprite[] _titleSprites;
        [SerializeField]
        private GameObject GiftsGo;
        [SerializeField]
        private Image giftContentImage;
        [SerializeField]
        private Sprite[] giftSprites;
        [SerializeField]
        private Text giftText;
        [SerializeField]
        private GameObject startGiftsGo;
        /// <summary>
        /// Indexed by gift id minus one, in parallel with giftSprites.
        /// </summary>
        private string[] giftTooltips = new string[]
        {
        "惊雷斩","雷霆万钧","装甲变身"
        };
        /// <summary>
        /// Runs from 1 to 3 through the gift sequence.
        /// </summary>
        private int currentGiftId = 1;
        protected override void OnInit(object userData)
        {
            base.OnInit(userData);
            CheckAppVersion();
            int appPlatform = GameEntry.DataNode.GetData<VarInt>("Setting.AppPlatform");
            // Oppo and HuaWei use title sprite 0 and Vivo uses sprite 1; any other platform keeps
            // the title set in the prefab.
            ChangeUiByAppPlatform(EnumUtility.IntConvertToEnum<PlatformType>(appPlatform));
        }

        protected override void OnOpen(object userData)
        {
            base.OnOpen(userData);
            procedureMenu = (ProcedureMenu)userData;
            //订阅打开窗口的事件
            GameEntry.Event.Subscribe(OpenUIFormSuccessEventArgs.EventId, OnOpenUiFormSuccess);

            // The key formats to "Setting.MusicMuted"; a missing setting counts as not muted.
            isPlayMusic = !GameEntry.Setting.GetBool(string.Format("Setting.{0}Muted", "Music"), false);
            RefreshMusicIcon();
            RefreshMusicState();
        }

        protected override void OnClose(object userData)
        {
            base.OnClose(userData);
            procedureMenu = null;
            //取消订阅打开窗口的事件
            GameEntry.Event.Unsubscribe(OpenUIFormSuccessEventArgs.EventId, OnOpenUiFormSuccess);
        }
        /// <summary>
        /// 根据平台值改变UI界面
        /// </summary>
        /// <param name="platformType"></param>
        private void ChangeUiByAppPlatform(PlatformType platformType)
        {
            switch (platformType)
            {
                case PlatformType.Oppo:
                    ChangeUi(0);
                    break;
                case PlatformType.Vivo:
                    ChangeUi(1);
                    break;
                case PlatformType.HuaWei:
                    ChangeUi(0);
                    break;
            }
        }

        private void ChangeUi(int uiIndex)
        {
            _titleImage.sprite = _titleSprites[uiIndex];
        }

        private void RefreshMusicIcon()
        {
            //根据状态设置 Image
            MusicImage.sprite = isPlayMusic ? Sprites[0] : Sprites[1];
        }

        private void RefreshMusicState()
        {
            if (isPlayMusic)
            {
                // SetVolumeAll receives the muted flag, the inverse of isPlayMusic, here and in
                // OnMusicBtnClick.
                GameEntry.Sound.SetVolumeAll(false);
                GameEntry.Sound.PlayMusic((int)MusicId.Menu);
            }
            else
            {
                GameEntry.Sound.SetVolumeAll(true);
                GameEntry.Sound.StopMusic();
            }
        }
        //点击剧情模式
        public void OnStartGameBtnClick()
        {
            procedureMenu.SetCurrentGameMode(GameMode.Simple);
            GameEntry.UI.OpenUIForm(UIFormId.LevelForm, procedureMenu);
            Close(true);
        }
        //点击无尽模式
        public void OnSurvivalGameBtnClick()
        {
            //检查解锁状态
            bool isUnLock = GameEntry.Setting.GetBool("Setting.IsUnlock", false);
            // Locked survival mode shows rewarded ad "10001" instead of entering; this handler
            // does not enter the mode afterwards.
            if (isUnLock)
            {
                EnterSurvivalGame();
            }
            else
                GameEntry.Ad.ShowRewardedVideoAd(10001.ToString());
        }
        //进入无尽模式
        private void EnterSurvivalGame()
        {
            procedureMenu.SetCurrentGameMode(GameMode.Survival);
            procedureMenu.StartGame();
            Close(true);
        }
        //推出游戏按钮
        public void OnExitGameBtnClick()
        {
            GameEntry.Ad.Quit();
        }
        //关闭音效
        public void OnMusicBtnClick()
        {//点击按钮，改变状态
            isPlayMusic = !isPlayMusic;
            // The sound state changes immediately, and the new muted flag is then saved so OnOpen
            // restores it next time.
            GameEntry.Sound.SetVolumeAll(isPlayMusic ? false : true);

            if (isPlayMusic)
            {
                GameEntry.Sound.PlayMusic((int)MusicId.Menu);
            }
            else
            {
                GameEntry.Sound.StopMusic();
            }
            //保存设置状态
            GameEntry.Setting.SetBool(string.Format("Setting.{0}Muted", "Music"), isPlayMusic ? false : true);
            GameEntry.Setting.Save();//手动保存

            //更新图标
            RefreshMusicIcon();
        }

        //打开表单成功
        private void OnOpenUiFormSuccess(object sender, GameEventArgs e)
        {
            OpenUIFormSuccessEventArgs ne = (OpenUIFormSuccessEventArgs)e;//类型的转换
            // Reacts only to forms opened with userData of this form's own type.
            if (ne == null || ne.UserData == null || ne.UserData.GetType() != GetType())//判断这个界面是不是这个类型
            {
                return;
            }

            if (ne.UIForm.Logic.GetType() == typeof(TipsForm))
            {
                TipsForm form = (TipsForm)ne.UIForm.Logic;
            }
        }
        private void CheckAppVersion()
        {
            bool isFreeApp = GameEntry.Ad.IsFreeApp;
            Log.Info("Check app version:{0}", isFreeApp);
            //不是免费的版本，并且不是华为平台，开启礼包
            if (isFreeApp == false && GameEntry.Platform.CurrentPlatformType != GamePlatform.Hw)
            {
                startGiftsGo.SetActive(true);
            }
        }

        public void OnCloseGiftBtnClick()
        {
            // On gift 3 the panel closes, and below 3 it advances; an interstitial ad is shown in
            // either case.
            if (currentGiftId == 3)
            {
                GiftsGo.SetActive(false);
            }
            else if (currentGiftId < 3)
            {
                OpenGift();
            }

            GameEntry.Ad.ShowInterstitialAd();
        }

        public void OnOpenGiftPackageBtnClick()
        {
            OpenGift();
        }
        //领取礼物
        private void OpenGift()
        {
            // Trace: opening at 1, the next clicks show 2, then 3, and the click after that hides
            // the panel.
            if (currentGiftId == 3)
            {
                GiftsGo.SetActive(false);
                return;
            }
            if (currentGiftId < 3)
            {
                currentGiftId++;
                ShowGift(currentGiftId);
            }
        }
        private void ShowGift(int giftId)
        {
            // Example: id 2 shows the second tooltip and the second sprite.
            currentGiftId = giftId;
            giftText.text = giftTooltips[currentGiftId - 1];
            giftContentImage.sprite = giftSprites[currentGiftId - 1];
        }

        public void OnStartGiftBtnClick()
        {
            startGiftsGo.SetActive(false);
            // Resets the sequence so the panel always starts at the first gift.
            currentGiftId = 1;
            GiftsGo.SetActive(true);
            ShowGift(currentGiftId);
        }

        /// <summary>
        /// 联系客服
        /// </summary>
        public void OnContactService()
        {
            GameEntry.Ad.ContactCustomerService();
        }


        /// <summary>
        /// 查看隐私政策
        /// </summary>
        public void OnPrivacyPolicy()
        {
            GameEntry.Ad.PrivacyPolicy();
        }
    }
}
