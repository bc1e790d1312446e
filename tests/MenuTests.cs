/*
 * Drives the menu form and the two tips forms by sending clicks through Host.Execute, then checks
 * sprites, active flags, mute groups, Android call counts and the engine trace lines that the stub
 * components write. Each test starts from a fresh game built by the GameTest constructor. Restart
 * starts the host again over the same settings folder, so a setting written before it, such as the
 * music mute or the rewarded unlock, has to be read back by the new start.
 */
using System.Reflection;
using PublicComponentCenter;
using ThreeKingdomsZhaoyun;
using UnityEngine.UI;
using UnityGameFramework.Runtime;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>Runs the menu's one-time initialization again after the data nodes changed.</summary>
    private static void InitAgain(MenuForm menu, string appVersion, PlatformType platform)
    {
        GameEntry.DataNode.SetData<VarString>("AppVersion", appVersion);
        GameEntry.DataNode.SetData<VarInt>("Setting.AppPlatform", (int)platform);
        // OnInit is protected internal on UIFormLogic and can't be reached from the test assembly,
        // so reflection looks it up on the base type and invokes it on the menu with null user
        // data; the virtual dispatch reaches the menu's own override, which reads the data nodes
        // just set.
        typeof(UIFormLogic).GetMethod("OnInit", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(menu, new object[] { null });
    }

    [Fact]
    public void OpeningPicksTheTitleByPlatformAndTheGiftByEdition()
    {
        MenuForm menu = Form<MenuForm>();
        Image title = Part<Image>(menu, "Title");
        Assert.Equal("title_0", title.sprite.name);
        Assert.False(Part(menu, "StartGiftsBtn").gameObject.activeSelf);

        // Vivo with AppVersion "0" gives title_1, and HuaWei with "1" gives title_0; in both cases
        // the gift button stays hidden, so here it shows only in the last case, platform None with
        // "1".
        InitAgain(menu, "0", PlatformType.Vivo);
        Assert.Equal("title_1", title.sprite.name);
        Assert.False(Part(menu, "StartGiftsBtn").gameObject.activeSelf);

        InitAgain(menu, "1", PlatformType.HuaWei);
        Assert.Equal("title_0", title.sprite.name);
        Assert.False(Part(menu, "StartGiftsBtn").gameObject.activeSelf);

        // A sprite named "title" is set first, so the next step can show that platform None leaves
        // the title sprite as it is instead of picking title_0 or title_1.
        title.sprite = new UnityEngine.Sprite("title");
        InitAgain(menu, "1", PlatformType.None);
        Assert.Equal("title", title.sprite.name);
        Assert.True(Part(menu, "StartGiftsBtn").gameObject.activeSelf);
    }

    [Fact]
    public void MusicButtonMutesAllAndTheNextStartReadsItBack()
    {
        Host.Execute("click MenuForm.OnMusicBtnClick");
        Assert.True(GameEntry.Sound.GetMute("Music"));
        Assert.True(GameEntry.Sound.GetMute("UISound"));
        Assert.False(GameEntry.Sound.IsPlaying("Music/Menu"));
        Assert.Equal("music_off", Part<Image>(Form<MenuForm>(), "MusicBtn").sprite.name);

        // After Restart the Sound group is muted too and the menu music doesn't start, so the mute
        // was saved and read back from the settings folder that Restart keeps.
        Restart();
        Assert.True(GameEntry.Sound.GetMute("Sound"));
        Assert.False(GameEntry.Sound.IsPlaying("Music/Menu"));
        Assert.Equal("music_off", Part<Image>(Form<MenuForm>(), "MusicBtn").sprite.name);

        // The second click unmutes and starts Music/Menu again; IsPlaying holds because the sound
        // stub keeps a sound as playing until it is stopped.
        Host.Execute("click MenuForm.OnMusicBtnClick");
        Assert.False(GameEntry.Sound.GetMute("Music"));
        Assert.True(GameEntry.Sound.IsPlaying("Music/Menu"));
        Assert.Equal("music_on", Part<Image>(Form<MenuForm>(), "MusicBtn").sprite.name);
    }

    [Fact]
    public void StoryModeOpensTheLevelFormWhoseStartButtonStartsTheRun()
    {
        // Survival is set first, so the Simple check below shows that the story button sets the
        // mode and doesn't just leave the default.
        Procedure.SetCurrentGameMode(GameMode.Survival);
        Host.Execute("click MenuForm.OnStartGameBtnClick");
        // The open-success event is queued and only dispatched at the event component's next
        // Update, so one frame passes before the forms and Procedure are checked.
        UnityEngine.Engine.Frames(1);

        Assert.Null(Form<MenuForm>());
        Assert.NotNull(Form<LevelForm>());
        Assert.Equal(GameMode.Simple, Procedure.CurrentGameMode);
        Host.Execute("click LevelForm.OnStartBtnClick");
        Assert.Equal(Shown<Player>().Id, (int)GameEntry.DataNode.GetData<VarInt>("PlayerId"));
    }

    [Fact]
    public void SurvivalOnlyAsksForTheAdUntilTheRewardUnlocksIt()
    {
        // Without the reward the survival button only asks for rewarded ad 10001; fifty frames
        // show that no run starts by itself and the menu stays open.
        Host.Execute("click MenuForm.OnSurvivalGameBtnClick");
        UnityEngine.Engine.Frames(50);
        Assert.Equal(1, Android("ShowRewardedVideoAd(10001)"));
        Assert.Null(Shown<Player>());
        Assert.NotNull(Form<MenuForm>());

        // Calls the receiver as the Android side would after the ad pays out, then restarts, so
        // the unlock must come from saved settings; the expected count of 0 below relies on
        // Restart starting an empty engine log.
        GameEntry.Setting.GetComponent<NativeMsgReceiver>().OnRewardedVideoAdRewarded("10001");
        Restart();
        Host.Execute("click MenuForm.OnSurvivalGameBtnClick");

        Assert.Equal(0, Android("ShowRewardedVideoAd(10001)"));
        Assert.Equal(GameMode.Survival, Procedure.CurrentGameMode);
        Assert.NotNull(Shown<Player>());
        Assert.Null(Form<MenuForm>());
    }

    [Fact]
    public void GiftPackStepsThroughThreeGiftsThenHides()
    {
        MenuForm menu = Form<MenuForm>();
        Text text = Part<Text>(menu, "Gifts/GiftText");
        Image image = Part<Image>(menu, "Gifts/GiftContent");
        // Runs the same three-gift sequence twice, advancing once with the open button and once
        // with the close button; the start button is activated again each pass because clicking it
        // hides it.
        foreach (string button in new[] { "OnOpenGiftPackageBtnClick", "OnCloseGiftBtnClick" })
        {
            Part(menu, "StartGiftsBtn").gameObject.SetActive(true);
            Host.Execute("click MenuForm.OnStartGiftBtnClick");
            Assert.False(Part(menu, "StartGiftsBtn").gameObject.activeSelf);
            Assert.Equal(("惊雷斩", "gift_1"), (text.text, image.sprite.name));
            Host.Execute("click MenuForm." + button);
            Assert.Equal(("雷霆万钧", "gift_2"), (text.text, image.sprite.name));
            Host.Execute("click MenuForm." + button);
            Assert.Equal(("装甲变身", "gift_3"), (text.text, image.sprite.name));
            Assert.True(Part(menu, "Gifts").gameObject.activeSelf);
            Host.Execute("click MenuForm." + button);
            Assert.False(Part(menu, "Gifts").gameObject.activeSelf);
        }

        // The count covers both passes of the loop together.
        Assert.Equal(3, Android("ShowInterstitialAd()"));
    }

    [Fact]
    public void ExitContactAndPrivacyAskTheAndroidSide()
    {
        Host.Execute("click MenuForm.OnExitGameBtnClick");
        Host.Execute("click MenuForm.OnContactService");
        Host.Execute("click MenuForm.OnPrivacyPolicy");

        Assert.Equal(1, Android("Quit()"));
        Assert.Equal(1, Android("ContactCustomerService()"));
        Assert.Equal(1, Android("PrivacyPolicy()"));
    }

    [Fact]
    public void TipsFormShowsItsTextsAndRunsTheChosenActionThenCloses()
    {
        int sure = 0, cancel = 0;
        // Null user data isn't a ProcedureMenu, so the GameTest handler keeps the Procedure it
        // already had.
        GameEntry.UI.OpenUIForm(UIFormId.TipsForm, null);
        TipsForm tips = Form<TipsForm>();
        // Named arguments leave both button texts at their defaults, which the next assertion
        // reads back.
        tips.Refresh("解锁", sureBtnEvent: () => sure++, cancelBtnEvent: () => cancel++);
        Assert.Equal(("解锁", "确认观看", "无需解锁"),
            (Part<Text>(tips, "Tips").text, Part<Text>(tips, "SureBtn/Text").text, Part<Text>(tips, "CancelBtn/Text").text));
        Host.Execute("click TipsForm.OnSureBtnClick");
        Assert.Equal((1, 0), (sure, cancel));
        Assert.Null(Form<TipsForm>());

        // The second open reuses the closed form, since the UI stub takes a closed form of the
        // same asset before loading a new one; that is why the tips reference from the first open
        // is still valid.
        GameEntry.UI.OpenUIForm(UIFormId.TipsForm, null);
        tips.Refresh("再来", "看", () => sure++, "不看", () => cancel++);
        Assert.Equal(("看", "不看"), (Part<Text>(tips, "SureBtn/Text").text, Part<Text>(tips, "CancelBtn/Text").text));
        Host.Execute("click TipsForm.OnCancelBtnClick");
        Assert.Equal((1, 1), (sure, cancel));
        Assert.Null(Form<TipsForm>());
        // Each of the two clicks played the button sound once in the UISound group, and no ",
        // muted" suffix appears in the trace.
        Assert.Equal(2, Count("sound play UISound/Button [UISound]"));
    }

    [Fact]
    public void TipsSmallFormStaysOpenOnSureAndClosesOnCancelOrItsEvent()
    {
        int sure = 0, cancel = 0;
        GameEntry.UI.OpenUIForm(UIFormId.TipsSmallForm, null);
        Form<TipsSmallForm>().Refresh("复活", "好", () => sure++, () => cancel++);
        // Sure runs its action but leaves the form open with its text still set; only the close
        // event or the cancel button closes it.
        Host.Execute("click TipsSmallForm.OnSureBtnClick");
        Assert.Equal((1, 0), (sure, cancel));
        Assert.Equal("好", Part<Text>(Form<TipsSmallForm>(), "SureBtn/Text").text);
        // Fire here dispatches through FireNow, so the form is already closed on the next line
        // without waiting a frame.
        Fire<EventCloseTipsSmallFormArgs>();
        Assert.Null(Form<TipsSmallForm>());

        GameEntry.UI.OpenUIForm(UIFormId.TipsSmallForm, null);
        Host.Execute("click TipsSmallForm.OnCancelBtnClick");
        Assert.Equal((1, 1), (sure, cancel));
        Assert.Null(Form<TipsSmallForm>());
    }
}
