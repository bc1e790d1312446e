/*
 * Starts a story run and steps its ground monster and its aircraft monster frame by frame, moving
 * the player or a monster with Place and playing player animations through Host.Execute. Results
 * are read from agent settings, transforms, monster data fetched by reflection, and engine trace
 * lines: animator triggers, entity shows, sound plays and the event dumps that the event stub
 * writes. Timing checks use windows of frames, such as no attack by frame 90 but one by frame 110,
 * instead of exact frames.
 */
using System;
using System.Linq;
using System.Reflection;
using ThreeKingdomsZhaoyun;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class MonsterTests : GameTest
{
    /// <summary>
    /// MonsterData is a non-public property of MonsterBase, so it is fetched by reflection on the
    /// base type; this works for both the ground monster and the aircraft.
    /// </summary>
    private static AbsMonsterData Data(MonsterBase monster) => (AbsMonsterData)typeof(MonsterBase)
        .GetProperty("MonsterData", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(monster);

    /// <summary>
    /// Ground-plane distance with both heights set to zero, so height differences are ignored; for
    /// example (3, 5, 4) to (0, 0, 0) gives 5.
    /// </summary>
    private static float Flat(Vector3 a, Vector3 b) => Vector3.Distance(new Vector3(a.x, 0f, a.z), new Vector3(b.x, 0f, b.z));

    [Fact]
    public void ShownOnTheMapWithAnAgentOrAtAFlyPoint()
    {
        // No frame runs after the start button, so the checks see the monster exactly as it was
        // shown, before any update has moved it.
        Host.Execute("click MenuForm.OnStartGameBtnClick");
        Host.Execute("click LevelForm.OnStartBtnClick");
        GroundMonster monster = Shown<GroundMonster>();
        AbsMonsterData data = Data(monster);
        NavMeshAgent agent = monster.GetComponent<NavMeshAgent>();
        Assert.Equal(data.Position, monster.transform.position);
        // The speed is rounded to three places before it is compared with 1.4, so float error in a
        // derived speed doesn't fail the match.
        Assert.Equal((true, 2f, 0.5f, 1.4f), (agent.enabled, agent.height, agent.radius, (float)Math.Round(agent.speed, 3)));
        // The first patrol destination lies inside a square of ActiveRange on each side of the
        // spawn position, checked separately in x and z.
        Assert.InRange(agent.destination.x - data.Position.x, -data.ActiveRange, data.ActiveRange);
        Assert.InRange(agent.destination.z - data.Position.z, -data.ActiveRange, data.ActiveRange);
        Assert.Equal(Constant.Layer.MonsterLayer, monster.gameObject.layer);
        Assert.Equal((Constant.Layer.MapLayer, true), (Part(monster, "MonsterMap").gameObject.layer, Part(monster, "MonsterMap").gameObject.activeSelf));

        AircraftMonster aircraft = Shown<AircraftMonster>();
        Vector3 fly = aircraft.transform.position - BornPointUtility.FlyPointCenter;
        Assert.Null(aircraft.GetComponent<NavMeshAgent>());
        // The aircraft must sit in a box around the fly point: within 230 in x and 264 in z, and
        // from level with it to less than 15 below it, never above.
        Assert.True(Math.Abs(fly.x) <= 230f && fly.y <= 0f && fly.y > -15f && Math.Abs(fly.z) <= 264f);
    }

    [Fact]
    public void PatrolsAroundItsOriginAndHeadsBackAfterLosingThePlayer()
    {
        Player player = StartRun();
        GroundMonster monster = Shown<GroundMonster>();
        NavMeshAgent agent = monster.GetComponent<NavMeshAgent>();
        Vector3 origin = Data(monster).Position;
        // With the player 50 away in x, 600 frames of destinations are collected; more than one
        // distinct value means the monster keeps picking patrol points, all within 8 of its
        // origin.
        Place(player, origin.x + 50f, origin.z);
        var destinations = Enumerable.Range(0, 600).Select(i =>
        {
            Engine.Frame();
            return agent.destination;
        }).Distinct().ToArray();
        Assert.True(destinations.Length > 1);
        Assert.All(destinations, d => Assert.True(Math.Abs(d.x - origin.x) <= 8f && Math.Abs(d.z - origin.z) <= 8f));

        // The player stands 5 ahead of the monster, and two frames later the destination is within
        // 1.01 of the player on the ground plane; moving the player back out of range returns the
        // destination exactly to the origin one frame later.
        Place(player, monster.transform.position.x, monster.transform.position.z + 5f);
        Engine.Frames(2);
        Assert.True(Flat(agent.destination, player.transform.position) <= 1.01f);
        Place(player, origin.x + 50f, origin.z);
        Engine.Frames(1);
        Assert.Equal(origin, agent.destination);
    }

    [Fact]
    public void AttacksThePlayerInRangeAfterEachCooldownAndTheAircraftShoots()
    {
        Player player = StartRun();
        GroundMonster monster = Shown<GroundMonster>();
        // Monster at the origin and player at (1, 1) give the direction (1, 0, 1)/√2, so facing
        // the player makes forward.x about 0.707, and MoveSpeed 0 shows it stands still.
        Place(monster, 0f, 0f);
        Place(player, 1f, 1f);
        Engine.Frames(90);
        Assert.False(Logged("GroundMonster: trigger Attack1"));
        Assert.Equal(0.707f, monster.transform.forward.x, 2);
        Assert.Equal(0f, monster.GetComponentInChildren<Animator>().GetFloat("MoveSpeed"));
        // No attack by frame 90 but exactly one by frame 110 brackets the first cooldown; 200 more
        // frames must give at least a second attack.
        Engine.Frames(20);
        Assert.Equal(1, Count("GroundMonster: trigger Attack1"));
        Engine.Frames(200);
        Assert.True(Count("GroundMonster: trigger Attack1") >= 2);

        AircraftMonster aircraft = Shown<AircraftMonster>();
        // With the aircraft 50 above the origin, 160 frames must show two bullet entities, counted
        // from the entity stub's show trace, and two shot sounds.
        aircraft.transform.position = new Vector3(0f, 50f, 0f);
        Engine.Frames(160);
        Assert.Equal(2, Engine.Log.Count(l => l.StartsWith("entity show Bullet#")));
        Assert.Equal(2, Count("sound play Sound/13.wav [Sound]"));
    }

    [Fact]
    public void AircraftShotsFlyToThePlayerHitItAndHide()
    {
        Player player = StartRun();
        Place(Shown<GroundMonster>(), 100f, 100f);
        Place(player, 0f, 0f);
        Shown<AircraftMonster>().transform.position = new Vector3(20f, 40f, 0f);
        // Steps one frame at a time until the first bullet is shown, then takes the ids of every
        // bullet shown at that point, so each of them can be checked as hidden after 90 frames.
        while (Shown<Bullet>() == null)
        {
            Engine.Frame();
        }

        int[] shots = GameEntry.Entity.GetAllLoadedEntities().Select(e => e.Logic).OfType<Bullet>().Select(b => b.Id).ToArray();
        Engine.Frames(90);
        // HP falls from 100 to 90; the logged CurrentHp=95 is the step in between.
        Assert.Equal(90, player.PlayerData.HP);
        Assert.True(Logged("event PlayerHpChangeEventArgs MaxHp=100 CurrentHp=95 HpPercent=0.95"));
        Assert.All(shots, id => Assert.False(GameEntry.Entity.HasEntity(id)));
    }

    [Fact]
    public void SlowDownItemHalvesTheMonstersSpeed()
    {
        Player player = StartRun();
        NavMeshAgent agent = Shown<GroundMonster>().GetComponent<NavMeshAgent>();
        // The last stage property is taken as the slow-down item, and standing on it for two
        // frames shows FrostSkill; the agent speed drops from 1.4 to 0.7, while the aircraft's
        // MoveSpeed stays at 150.
        StageProperty slowDown = GameEntry.Entity.GetAllLoadedEntities().Select(e => e.Logic).OfType<StageProperty>().Last();
        Place(player, slowDown.transform.position.x, slowDown.transform.position.z);
        Engine.Frames(2);

        Assert.Contains(GameEntry.Entity.GetAllLoadedEntities(), e => e.EntityAssetName == "FrostSkill");
        Assert.Equal(0.7f, agent.speed, 3);
        Assert.Equal(150f, Data(Shown<AircraftMonster>()).MoveSpeed);
    }

    [Fact]
    public void HitLowersHpTellsItsInfoAndShowsTheHitEffect()
    {
        Player player = StartRun();
        GroundMonster monster = Shown<GroundMonster>();
        // Monster 1.5 ahead of the player; two attacks take 18 each (100 to 82 to 64), yet only
        // one Attacked trigger is logged, and the hit effect appears at the monster's x and z at
        // height 1.6.
        Place(player, 0f, 0f);
        Place(monster, 0f, 1.5f);
        Host.Execute("anim Player Attack");
        Host.Execute("anim Player Attack");
        Engine.Frames(1);

        Assert.True(Logged("event MonsterInfoChangeEventArgs MonsterName=枪兵 HpPercent=0.82 HpString=82/100 HeadName=Qiang1"));
        Assert.True(Logged("event MonsterInfoChangeEventArgs MonsterName=枪兵 HpPercent=0.64 HpString=64/100 HeadName=Qiang1"));
        Assert.Equal(1, Engine.Log.Count(l => l.StartsWith("GroundMonster: trigger Attacked")));
        UnityGameFramework.Runtime.Entity effect = GameEntry.Entity.GetAllLoadedEntities().First(e => e.EntityAssetName == "HitEffect");
        Assert.Equal(new Vector3(0f, 1.6f, 1.5f), effect.transform.position);
    }

    [Fact]
    public void DeathStopsTheMonsterPlaysItsSoundAndItsDeathEventHidesIt()
    {
        Player player = StartRun();
        GroundMonster monster = Shown<GroundMonster>();
        Place(player, 0f, 0f);
        Place(monster, 0f, 1.5f);
        // An attack power of 200 is more than the monster's 100 HP, so one attack kills it; the
        // Death animation event then hides it.
        player.PlayerData.AttackPower = 200;
        Host.Execute("anim Player Attack");

        Assert.True(monster.IsDead);
        Assert.True(Logged("GroundMonster: trigger Die"));
        Assert.True(Logged("sound play Sound/12.mp3 [Sound]"));
        Assert.False(monster.GetComponent<NavMeshAgent>().enabled);
        Assert.False(Part(monster, "MonsterMap").gameObject.activeSelf);
        Host.Execute("anim Monster Death");
        Assert.Null(Shown<GroundMonster>());
    }

    [Fact]
    public void KnockDownRaisesDropsAndStandsItUpOrLeavesItDownAndForceBackPushes()
    {
        Player player = StartRun();
        GroundMonster monster = Shown<GroundMonster>();
        NavMeshAgent agent = monster.GetComponent<NavMeshAgent>();
        Place(player, 0f, 0f);
        Place(monster, 0f, 1.5f);
        // Skill1 turns the agent off and lifts the monster above height 1 within 25 frames; after
        // 200 more frames the trace must hold the four knock-down steps in order.
        Host.Execute("anim Player Skill1");
        Assert.False(agent.enabled);
        Engine.Frames(25);
        Assert.True(monster.transform.position.y > 1f);
        Engine.Frames(200);
        string[] steps = { "KnockDown_Up", "KnockDown_Down", "KnockDown_End", "StandUp" };
        int[] order = steps.Select(s => Engine.Log.IndexOf("GroundMonster: trigger " + s)).ToArray();
        // IndexOf gives -1 for a missing step, which either fails the first check or breaks the
        // sorted order: [3, 7, 12, 20] passes, while [3, -1, 12, 20] fails.
        Assert.True(order[0] >= 0 && order.SequenceEqual(order.OrderBy(i => i)), string.Join(",", order));
        Assert.True(agent.enabled);
        Assert.Equal(0f, monster.transform.position.y, 2);

        Place(monster, 0f, 1.5f);
        // Skill2 pushes the monster away from the player along +z, from 1.5 to beyond 1.6 within
        // five frames.
        Host.Execute("anim Player Skill2");
        Engine.Frames(5);
        Assert.True(monster.transform.position.z > 1.6f);

        Place(monster, 0f, 1.5f);
        player.PlayerData.AttackPower = 200;
        // With lethal power the knock-down ends in KnockDie instead of standing up, so StandUp
        // stays at the single one from the first knock-down and the agent stays off.
        Host.Execute("anim Player Skill1");
        Engine.Frames(300);
        Assert.True(Logged("GroundMonster: trigger KnockDie"));
        Assert.Equal(1, Count("GroundMonster: trigger StandUp"));
        Assert.False(agent.enabled);
    }

    [Fact]
    public void GameOverRestartAndSuccessHideEveryMonster()
    {
        StartRun();
        // Each event is fired at once through FireNow and must hide both monsters; StartGame then
        // starts a new run for the next event.
        foreach (Action fire in new Action[] { Fire<GameOverEventArgs>, Fire<RestartGameEventArgs>, Fire<GameSuccessEventArgs> })
        {
            fire();
            Assert.Null(Shown<GroundMonster>());
            Assert.Null(Shown<AircraftMonster>());
            Procedure.StartGame();
        }
    }

    [Fact]
    public void MapMarkerStaysWithinThirtyOfThePlayerAndResetsOntoItsMonster()
    {
        Player player = StartRun();
        GroundMonster monster = Shown<GroundMonster>();
        Transform marker = Part(monster, "MonsterMap");
        Place(player, 0f, 0f);
        Place(monster, 0f, 50f);
        Engine.Frames(1);
        // With the monster 50 away, the marker is held 30 from the player on the ground plane;
        // after Reset it sits on the monster, and with the monster only 10 away it stays there.
        Assert.Equal(30f, Flat(marker.position, player.transform.position), 3);

        marker.GetComponent<MonsterMap>().Reset();
        Assert.Equal(monster.transform.position, marker.position);
        Place(monster, 0f, 10f);
        Engine.Frames(1);
        Assert.Equal(monster.transform.position, marker.position);
    }
}
