/*
 * Tests the game's static helpers and small behaviours outside the player. These are pickups, the
 * free man's timer event, slow motion, tooltips, AI relations and speed curves, spawn points, data
 * tables, URL escaping and easing math. Most tests call a utility directly and compare its result
 * or the event it logs. The pickup and free man tests start a run first.
 */
using System;
using System.Linq;
using ThreeKingdomsZhaoyun;
using UnityEngine;
using UnityGameFramework.Runtime;
using Xunit;

public class UtilityTests : GameTest
{
    [Fact]
    public void StagePropertyBobsAndGivesThePlayerItsPropertyOnTouch()
    {
        Player player = StartRun();
        // The player is moved far away so the item is not picked up while its bobbing and turning
        // are checked. The item starts within 4 units of the origin.
        Place(player, 100f, 100f);
        StageProperty item = Shown<StageProperty>();
        Vector3 start = item.transform.position;
        Assert.True(Math.Abs(start.x) <= 4f && Math.Abs(start.z) <= 4f);
        Vector3 forward = item.transform.forward;
        Engine.Frames(10);
        Assert.NotEqual(start.y, item.transform.position.y);
        Assert.NotEqual(forward, item.transform.forward);
        // The Map child must be 25 units from the player on the ground plane, measured at the
        // Map's own height.
        Assert.Equal(25f, Vector3.Distance(Part(item, "Map").position, new Vector3(100f, Part(item, "Map").position.y, 100f)), 3);

        // Touching the item grants ignore-defense, hides the item exactly once, and attaches a
        // ThunderSkill entity under the player's animator.
        Place(player, item.transform.position.x, item.transform.position.z);
        Engine.Frames(2);
        Assert.True(player.IsIgnoreDefense());
        Assert.False(GameEntry.Entity.HasEntity(item.Id));
        Assert.Equal(1, Engine.Log.Count(l => l.StartsWith("entity hide StageProperty")));
        UnityGameFramework.Runtime.Entity skill = GameEntry.Entity.GetAllLoadedEntities().Single(e => e.EntityAssetName == "ThunderSkill");
        Assert.Same(player.PlayerAnimator.transform, skill.transform.parent);
    }

    [Fact]
    public void PlayersHitOnTheFreeManSendsItsReduceTime()
    {
        Player player = StartRun();
        // The ground monster is sent away so that the attack 1.5 units ahead hits only the free
        // man.
        Place(Shown<GroundMonster>(), 50f, 50f);
        Place(player, 0f, 0f);
        Place(Shown<FreeMan>(), 0f, 1.5f);
        Host.Execute("anim Player Attack");
        Engine.Frames(1);
        Assert.True(Logged("event AttackFreeManEventArgs ReduceTimer=5"));
    }

    [Fact]
    public void CamSlowSlowsGameTimeAndRestoresItAfterTheDelay()
    {
        CamSlowMotionDelayUtility.CamSlow(0.5f);
        // Slow motion sets the time scale to 0.2 through a component on the main camera. It still
        // holds after 120 frames and is back to 1 by 130.
        Assert.Equal(0.2f, Time.timeScale);
        Assert.NotNull(Camera.main.GetComponent<CamSlowMotionDelay>());
        Engine.Frames(120);
        Assert.Equal(0.2f, Time.timeScale);
        Engine.Frames(10);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TooltipsFireForTextAndKillCountsButNotForEmptyText()
    {
        UiToolTipUtility.CurrentLevelEnemyCount = 10;
        // Empty text logs nothing. A number is shown as kills over CurrentLevelEnemyCount, here
        // 3/10, with an active time of 5, while text keeps its given 2.
        UiToolTipUtility.ShowTooltip(null, "敌人来了", 2f);
        UiToolTipUtility.ShowTooltip(null, "");
        UiToolTipUtility.ShowTooltip(null, 3);
        Engine.Frames(1);
        Assert.Equal(new[] { "event ShowTooltipEventArgs Tooltip=敌人来了 ActiveTime=2", "event ShowTooltipEventArgs Tooltip=3/10 ActiveTime=5" },
            Engine.Log.Where(l => l.StartsWith("event ShowTooltip")));
    }

    [Fact]
    public void AIUtilityRelationsCampsDistanceAndSpeeds()
    {
        // Enemy and player are hostile in both directions, and a camp is friendly with itself. An
        // unknown pair returns Unknown and logs a warning.
        Assert.Equal(RelationType.Hostile, AIUtility.GetRelation(CampType.Enemy, CampType.Player));
        Assert.Equal(RelationType.Hostile, AIUtility.GetRelation(CampType.Player, CampType.Enemy));
        Assert.Equal(RelationType.Friendly, AIUtility.GetRelation(CampType.Enemy2, CampType.Enemy2));
        Assert.Equal(RelationType.Unknown, AIUtility.GetRelation(CampType.Player, CampType.Unknown));
        Assert.True(Logged("log: warning: Unknown relation between 'Unknown' and 'Player'."));
        Assert.Equal(new[] { CampType.Enemy, CampType.Player2, CampType.Enemy2 }, AIUtility.GetCamps(CampType.Player, RelationType.Hostile));

        Player player = StartRun();
        Place(player, 0f, 0f);
        Place(Shown<GroundMonster>(), 3f, 4f);
        // A 3-by-4 offset on the ground gives a distance of 5.
        Assert.Equal(5f, AIUtility.GetDistance(player, Shown<GroundMonster>()), 4);
        // For an input of 20, the four speed helpers give 1.4, 0.4, 48 and 3.2 after rounding to
        // four places.
        Assert.Equal(new[] { 1.4, 0.4, 48, 3.2 }, new[] { AIUtility.CalculateMoveSpeed(20f), AIUtility.CalculateAnimatorSpeed(20f),
            AIUtility.CalculateRotateSpeed(20f), AIUtility.CalculateAcceleration(20f) }.Select(v => Math.Round(v, 4)));
    }

    [Fact]
    public void BornPointsGiveSpawnsInTheirAreaOrZeroAndInitScansAgain()
    {
        // Fifty random fly points all stay within ±230 on x, ±264 on z, and less than 15 below the
        // fly center.
        for (int i = 0; i < 50; i++)
        {
            Vector3 fly = BornPointUtility.GetRandomFlyPoint() - BornPointUtility.FlyPointCenter;
            Assert.True(Math.Abs(fly.x) <= 230f && fly.y <= 0f && fly.y > -15f && Math.Abs(fly.z) <= 264f);
        }

        // With the scene's single BornPoint, the spawn lies within 4 units of the origin at ground
        // height.
        BornPointUtility.Init();
        Vector3 spawn = BornPointUtility.GetPositionFromBornPoints();
        Assert.True(Math.Abs(spawn.x) <= 4f && spawn.y == 0f && Math.Abs(spawn.z) <= 4f);

        // Init is rerun after each change to the BornPoint-tagged objects. With none left, it
        // falls back to the zero vector and logs a warning.
        UnityEngine.Object.Destroy(GameObject.FindGameObjectsWithTag("BornPoint").Single());
        BornPointUtility.Init();
        Assert.Equal(Vector3.zero, BornPointUtility.GetPositionFromBornPoints());
        Assert.True(Logged("log: warning: 使用默认的点为出生位置"));

        // A point at (100, 0, 100) scaled 2 on x and z gives a spawn within 1 unit of its center,
        // at y 1.
        var bornPoint = new GameObject("BornPoint") { tag = "BornPoint" };
        bornPoint.transform.position = new Vector3(100f, 0f, 100f);
        bornPoint.transform.localScale = new Vector3(2f, 1f, 2f);
        BornPointUtility.Init();
        spawn = BornPointUtility.GetPositionFromBornPoints();
        Assert.True(Math.Abs(spawn.x - 100f) <= 1f && spawn.y == 1f && Math.Abs(spawn.z - 100f) <= 1f);
    }

    [Fact]
    public void DataTableWebAndMathUtilities()
    {
        Assert.Equal("HitEffect", DataTableUtility.GetData<DREffect>(24).AssetName);
        Assert.Equal("a%20b%26c%3D", WebUtility.EscapeString("a b&c="));
        Assert.Equal("a b&c=", WebUtility.UnescapeString("a%20b%26c%3D"));
        // For t 0.5 from 0 to 10, 7.0711 equals 10·sin(π/4) and 2.9289 equals 10·(1 − cos(π/4)).
        Assert.Equal(7.0711f, MathUtilities.Sinerp(0f, 10f, 0.5f), 3);
        Assert.Equal(2.9289f, MathUtilities.Coserp(0f, 10f, 0.5f), 3);
        Assert.Equal(1.5625f, MathUtilities.CoSinLerp(0f, 10f, 0.25f), 3);
    }
}
