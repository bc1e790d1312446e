using ThreeKingdomsZhaoyun;
using UnityGameFramework.Runtime;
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
    public void StartGameShowsTheRunWithPlayerIdSet()
    {
        Player player = StartRun();

        Assert.Equal(player.Id, (int)GameEntry.DataNode.GetData<VarInt>("PlayerId"));
        Assert.NotNull(Shown<GroundMonster>());
        Assert.NotNull(Shown<AircraftMonster>());
        Assert.NotNull(Shown<StageProperty>());
        Assert.NotNull(Shown<FreeMan>());
        Assert.NotNull(Form<BattleForm>());
        Assert.Null(Form<LevelForm>());
        Assert.Equal(2, UiToolTipUtility.CurrentLevelEnemyCount);
        Assert.True(GameEntry.Platform.IsAllowReLife);
    }
}
