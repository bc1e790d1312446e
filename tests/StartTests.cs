/*
 * Tests the entry and exit flow: the menu and its music on start, and the two choices on the
 * game-over tips form. Restarting must build a fresh run, and returning must go back to an empty
 * menu.
 */
using System.Linq;
using ThreeKingdomsZhaoyun;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void StartOpensTheMenuWithItsMusic()
    {
        Assert.NotNull(Form<MenuForm>());
        Assert.True(GameEntry.Sound.IsPlaying("Music/Menu"));
    }

    [Fact]
    public void GameOverOffersOnceARestartThatStartsAFreshRun()
    {
        Player player = StartRun();
        GameEntry.Platform.SetReLifeState(false);
        player.PlayerData.HP = 1;
        Host.Execute("anim Monster Attack");
        // With relife off, 12 frames after a killing hit give exactly one game over and one tips
        // form.
        Engine.Frames(12);
        Assert.Equal(1, Count("event GameOverEventArgs"));
        Assert.Equal(1, Count("form open TipsForm"));
        TipsForm tips = Form<TipsForm>();
        Assert.Equal(("游戏结束！", "再来一局", "返回菜单"),
            (Part<Text>(tips, "Tips").text, Part<Text>(tips, "SureBtn/Text").text, Part<Text>(tips, "CancelBtn/Text").text));
        // The ids after '#' in every "entity show" line so far are kept, to prove the restart
        // creates only new entities.
        int[] oldRun = Engine.Log.Where(l => l.StartsWith("entity show")).Select(l => l.Split('#')[1]).Select(int.Parse).ToArray();

        Host.Execute("click TipsForm.OnSureBtnClick");
        Engine.Frames(1);
        Assert.Null(Form<TipsForm>());
        Assert.NotNull(Form<BattleForm>());
        Assert.Equal(new[] { "AircraftMonster", "FreeMan", "GroundMonster", "Player", "StageProperty", "StageProperty" },
            GameEntry.Entity.GetAllLoadedEntities().Select(e => e.EntityAssetName).OrderBy(n => n));
        Assert.DoesNotContain(oldRun, GameEntry.Entity.HasEntity);
    }

    [Fact]
    public void GameOverOffersTheWayBackToTheMenu()
    {
        Player player = StartRun();
        // The water pool ends the run within 3 frames. Cancelling then clears all entities, plays
        // the menu music a second time, and still lets a new run start.
        Place(player, 20f, 0f);
        Engine.Frames(3);
        Host.Execute("click TipsForm.OnCancelBtnClick");

        Assert.Empty(GameEntry.Entity.GetAllLoadedEntities());
        Assert.Null(Form<BattleForm>());
        Assert.NotNull(Form<MenuForm>());
        Assert.Equal(2, Count("sound play Music/Menu [Music]"));
        Assert.NotNull(StartRun());
    }
}
