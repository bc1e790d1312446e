/*
 * Tests the player entity end to end. Each test starts a run, then drives it with console commands
 * (button clicks, joystick input, animation events) and advances frames. It then checks the
 * player's state, the events fired and the engine log. Together the tests cover showing and
 * re-showing, movement, the jump's attack lock, skill cooldown, damage dealt and taken, death with
 * and without a relife, and the events that end a run. The frame counts mark the timing the
 * asserts depend on, so changing one can break a test.
 */
using System.Linq;
using PublicComponentCenter;
using ThreeKingdomsZhaoyun;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : GameTest
{
    [Fact]
    public void ShownWithItsHpShadowAndFsmAndShownAgainAfterHiding()
    {
        // The player must spawn at its data position and report full HP, 100 of 100, once shown.
        Player player = StartRun();
        Assert.Equal(player.PlayerData.Position, player.transform.position);
        Assert.True(Logged("event PlayerHpChangeEventArgs MaxHp=100 CurrentHp=100 HpPercent=1"));
        Assert.Same(player, player.PlayerAnimator.GetComponent<PlayerAnimation>().Player);
        Transform shadow = player.GetComponentInChildren<ProjectorShadowDummy>().transform;
        // Layer and scale are compared as one tuple, so a failure shows both values.
        Assert.Equal((Constant.Layer.GlobalProjectorLayer, Vector3.one * 2f), (shadow.gameObject.layer, shadow.localScale));
        Assert.Same(player, GameEntry.Fsm.GetFsm<Player>().Owner);

        // Returning to the menu hides the player. Starting again reuses the same instance and FSM
        // owner, and the jump click proves input works after the re-show.
        Fire<ReturnToMenuEventArgs>();
        Assert.Null(Shown<Player>());
        Procedure.StartGame();
        Assert.Same(player, Shown<Player>());
        Assert.Same(player, GameEntry.Fsm.GetFsm<Player>().Owner);
        Host.Execute("click BattleForm.OnJumpBtnClick");
        Engine.Frames(1);
        Assert.Equal(1, Count("Player: trigger Jump"));
    }

    [Fact]
    public void JoystickTurnsAndMovesThePlayerExceptWhileAttacking()
    {
        Player player = StartRun();
        Place(player, 0f, 0f);
        ETCJoystick joystick = ETCInput.GetControlJoystick("Joystick");
        Assert.Same(joystick, player.EtcJoystick);
        // These axis speeds, 120 for turning and 5 for moving, are the rates the later frame
        // counts rely on.
        Assert.Equal((120f, 5f), (joystick.axisX.speed, joystick.axisY.speed));

        // Pushing straight up for 10 frames moves the player one unit along z at full MoveSpeed.
        Host.Execute("joystick 0 1");
        Engine.Frames(10);
        Assert.Equal(1f, player.transform.position.z, 3);
        Assert.Equal(1f, player.PlayerAnimator.GetFloat("MoveSpeed"));
        // Pushing fully sideways turns the player without moving it. After 25 frames forward.x is
        // 0.866, which is sin 60°, and MoveSpeed is 0.
        Host.Execute("joystick 1 0");
        Engine.Frames(25);
        Assert.Equal(0.866f, player.transform.forward.x, 3);
        Assert.Equal(0f, player.PlayerAnimator.GetFloat("MoveSpeed"));

        // An attack zeroes the Y axis speed, so the held joystick no longer moves the player.
        Host.Execute("joystick 0 1");
        Host.Execute("click BattleForm.OnAttackBtnClick");
        Engine.Frames(1);
        Vector3 position = player.transform.position;
        Engine.Frames(10);
        Assert.Equal(0f, joystick.axisY.speed);
        Assert.Equal(position, player.transform.position);
    }

    [Fact]
    public void JumpWhenGroundedBlocksAttacksUntilFiveGroundedFramesPass()
    {
        Player player = StartRun();
        // Three units up the player is airborne, so the jump click must not trigger. Once the
        // player is placed on the ground, the jump fires along with IsJump=True.
        player.transform.position = Vector3.up * 3f;
        Host.Execute("click BattleForm.OnJumpBtnClick");
        Engine.Frames(1);
        Assert.False(Logged("Player: trigger Jump"));
        Place(player, 0f, 0f);
        Host.Execute("click BattleForm.OnJumpBtnClick");
        Engine.Frames(1);
        Assert.True(Logged("Player: trigger Jump"));
        Assert.True(Logged("event PlayerJumpToGroundEventArgs IsJump=True"));

        // Clicks made while the jump lock holds are swallowed for 4 frames. The landing event,
        // IsJump=False, only appears on the fifth frame.
        Host.Execute("click BattleForm.OnAttackBtnClick");
        Host.Execute("click BattleForm.OnSkill1BtnClick");
        Host.Execute("click BattleForm.OnSkill2BtnClick");
        Engine.Frames(4);
        Assert.False(Logged("Player: trigger Attack1"));
        Assert.False(Logged("Player: trigger Skill1"));
        Assert.False(Logged("Player: trigger Skill2"));
        Assert.False(Logged("event PlayerJumpToGroundEventArgs IsJump=False"));
        Engine.Frames(1);
        Assert.True(Logged("event PlayerJumpToGroundEventArgs IsJump=False"));
    }

    [Fact]
    public void AttackAndSkillButtonsTriggerAndSkillsCoolDown()
    {
        StartRun();
        SkillCd skillCd = Part<SkillCd>(Form<BattleForm>(), "Skill1Btn/SkillCd");
        Host.Execute("click BattleForm.OnSkill1BtnClick");
        Engine.Frames(1);
        // This attack click arrives one frame after Skill1 and must not trigger while the skill
        // plays.
        Host.Execute("click BattleForm.OnAttackBtnClick");
        Engine.Frames(1);
        Assert.True(Logged("Player: trigger Skill1"));
        Assert.False(Logged("Player: trigger Attack1"));

        // 100 frames into the cooldown the text reads 6.0 and the fill is about 0.745. A second
        // Skill1 click here must not trigger, so the count stays 1.
        Engine.Frames(100);
        Assert.Equal("6.0", skillCd.GetComponentInChildren<Text>().text);
        Assert.Equal(0.745f, skillCd.GetComponent<Image>().fillAmount, 2);
        Host.Execute("click BattleForm.OnSkill1BtnClick");
        Engine.Frames(300);
        Assert.Equal(1, Count("Player: trigger Skill1"));
        // When the cooldown ends, the button effect plays and both the cool flag and the text are
        // off. After that, attack and Skill2 both trigger in one frame.
        Assert.True(Logged("SkillCd: play SkillBtnEffect"));
        Assert.False(skillCd.IsSkillCool || skillCd.GetComponentInChildren<Text>().enabled);

        Host.Execute("click BattleForm.OnAttackBtnClick");
        Host.Execute("click BattleForm.OnSkill2BtnClick");
        Engine.Frames(1);
        Assert.True(Logged("Player: trigger Attack1"));
        Assert.True(Logged("Player: trigger Skill2"));
    }

    [Fact]
    public void AttackEventDamagesMonstersAheadByAttackLessDefense()
    {
        Player player = StartRun();
        GroundMonster monster = Shown<GroundMonster>();
        Place(player, 0f, 0f);
        Place(monster, 0f, 1.5f);

        // Each command fires one attack event. The drop from 82 to 52 shows that the
        // ignore-defense hit took 30.
        Host.Execute("anim Player Attack");
        Assert.Equal(82, monster.GetImpactData().HP);
        player.AddProperty(StagePropertyType.IgnoreDefense);
        Host.Execute("anim Player Attack");
        Assert.Equal(52, monster.GetImpactData().HP);
        // At attack power 12 the hit deals nothing and spawns no hit effect, which is why only two
        // HitEffect shows are logged.
        player.AddProperty(StagePropertyType.None);
        player.PlayerData.AttackPower = 12;
        Host.Execute("anim Player Attack");
        Assert.Equal(52, monster.GetImpactData().HP);
        Assert.Equal(2, Engine.Log.Count(l => l.StartsWith("entity show HitEffect")));
        player.PlayerData.AttackPower = 30;
        // With the monster behind the player, at full power, its HP stays the same: only targets
        // ahead are hit.
        Place(monster, 0f, -1.5f);
        Host.Execute("anim Player Attack");
        Assert.Equal(52, monster.GetImpactData().HP);
    }

    [Fact]
    public void MonsterHitsLowerHpAndDeathOpensTheRelifePrompt()
    {
        Player player = StartRun();
        Host.Execute("anim Monster Attack");
        Assert.Equal(93, player.PlayerData.HP);
        Assert.True(Logged("event PlayerHpChangeEventArgs MaxHp=100 CurrentHp=93 HpPercent=0.93"));
        // The hurt trigger is one of two variants, and exactly one of the sounds 40, 41 or 42
        // plays for the hit.
        Assert.Contains(Engine.Log, l => l == "Player: trigger Attacked1" || l == "Player: trigger Attacked2");
        Assert.True(Logged("sound play Sound/PlayerAttacked.mp3 [Sound]"));
        Assert.Single(Engine.Log, l => new[] { 40, 41, 42 }.Any(id => l == "sound play Sound/" + id + ".mp3 [Sound]"));

        // At 5 HP the next hit kills, and it opens the relife prompt instead of ending the game.
        player.PlayerData.HP = 5;
        Host.Execute("anim Monster Attack");
        Engine.Frames(1);
        TipsSmallForm prompt = Form<TipsSmallForm>();
        Assert.Equal("再给我一次<color=cyan>机会</color>！", Part<Text>(prompt, "Tips").text);
        Assert.Equal("原地复活", Part<Text>(prompt, "SureBtn/Text").text);
        // The sure button requests a rewarded ad even though relife is not allowed yet. Game over
        // fires only after cancel, which also closes the prompt.
        Assert.False(GameEntry.Platform.IsAllowReLife);
        Host.Execute("click TipsSmallForm.OnSureBtnClick");
        Assert.Equal(1, Android("ShowRewardedVideoAd(Setting.ReLife)"));
        Assert.False(Logged("event GameOverEventArgs"));
        Host.Execute("click TipsSmallForm.OnCancelBtnClick");
        Engine.Frames(1);
        Assert.True(Logged("event GameOverEventArgs"));
        Assert.Null(Form<TipsSmallForm>());
    }

    [Fact]
    public void DeathWithRelifeUsedUpEndsTheGameAndHidesThePlayerOnceGrounded()
    {
        Player player = StartRun();
        // With relife used up, death plays Die and its sound, but game over waits. One frame later
        // it has not fired and the character controller is off.
        GameEntry.Platform.SetReLifeState(false);
        player.PlayerData.HP = 1;
        Host.Execute("anim Monster Attack");
        Assert.True(Logged("Player: trigger Die"));
        Assert.True(Logged("sound play Sound/PlayerDie.mp3 [Sound]"));
        Engine.Frames(1);
        Assert.Equal(0, Count("event GameOverEventArgs"));
        Assert.False(player.GetComponent<CharacterController>().enabled);

        // Ten more frames are enough for the player to land, so game over fires once, the player
        // is hidden and no prompt is left.
        Engine.Frames(10);
        Assert.Equal(1, Count("event GameOverEventArgs"));
        Assert.Null(Shown<Player>());
        Assert.Null(Form<TipsSmallForm>());
    }

    [Fact]
    public void RewardedRelifeRestoresFullHpAndClosesThePrompt()
    {
        Player player = StartRun();
        player.PlayerData.HP = 1;
        Host.Execute("anim Monster Attack");
        Engine.Frames(1);
        // The Setting.ReLife reward callback grants the relife. The full-HP event is counted twice
        // because the start of the run already logged one.
        GameEntry.Setting.GetComponent<NativeMsgReceiver>().OnRewardedVideoAdRewarded("Setting.ReLife");
        Engine.Frames(1);

        Assert.Equal(100, player.PlayerData.HP);
        Assert.Equal(2, Count("event PlayerHpChangeEventArgs MaxHp=100 CurrentHp=100 HpPercent=1"));
        Assert.True(Logged("Player: trigger ReLife"));
        Assert.Null(Form<TipsSmallForm>());
    }

    [Fact]
    public void GameOverMovesThePlayerAndSuccessRestartAndMenuHideIt()
    {
        Player player = StartRun();
        // Game over moves the player one unit up but keeps it shown. Success, restart and
        // returning to the menu each hide it, with a fresh start between them.
        Fire<GameOverEventArgs>();
        Assert.Equal(Vector3.up, player.transform.position);
        Assert.NotNull(Shown<Player>());
        Fire<GameSuccessEventArgs>();
        Assert.Null(Shown<Player>());
        Procedure.StartGame();
        Fire<RestartGameEventArgs>();
        Assert.Null(Shown<Player>());
        Procedure.StartGame();
        Fire<ReturnToMenuEventArgs>();
        Assert.Null(Shown<Player>());
    }

    [Fact]
    public void WalkingIntoTheWaterPoolEndsTheGame()
    {
        Player player = StartRun();
        // At x 20 the player is in the water pool, and two frames are enough for game over to
        // fire.
        Place(player, 20f, 0f);
        Engine.Frames(2);
        Assert.True(Logged("event GameOverEventArgs"));
    }
}
