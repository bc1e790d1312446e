/*
 * Drives the controllable hero entity. Each show reads PlayerData and binds the character
 * controller, the animator and the event handlers; each hide unbinds them so the pooled entity can
 * be shown again. Input arrives as framework events (jump, attack, skills), which are filtered by
 * jump and animator state before animator triggers are set. The on-screen joystick is polled in
 * OnUpdate, and its axis speeds follow PlayerData and the current animation. Damage lowers HP and
 * broadcasts the new value. At zero or below, the player either gets a revive dialog or waits to
 * land and then fires game over.
 */
using System.Collections;
using GameFramework;
using GameFramework.Event;
using GameFramework.Fsm;
using UnityEngine;
using UnityEngine.UI;
using UnityGameFramework.Runtime;

namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 玩家类
    /// </summary>
    public class Player : TargetableObject
    {
        /// <summary>
        /// 获取角色控制器
        /// </summary>
        private CharacterController characterController;

        /// <summary>
        /// 已获取到摇杆引用
        /// </summary>
        private bool _isGetJoystic;

        /// <summary>
        /// 跳跃按钮
        /// </summary>
        private ETCButton jumpBtn;

        /// <summary>
        /// 道具类型
        /// </summary>
        private StagePropertyType stagePropertyType;
        
        /// <summary>
        /// 用于检测落地的计数器
        /// </summary>
        private int checkJumpCount;
        
        /// <summary>
        /// 初始化玩家状态机
        /// </summary>
        private void InitFsm()
        {
            // 实体被对象池复用时，先销毁上次显示时创建的状态机
            GameEntry.Fsm.DestroyFsm<Player>();
            // The states are registered with this player as owner. DeathState and Skill1State set
            // animator triggers on entry, so PlayerAnimator must be assigned before this runs.
            GameEntry.Fsm.CreateFsm(this, new AttackedState(), new DeathState(), new JumpState(), new Skill1State(),
                new Skill2State());
        }
        
        /// <summary>
        /// 获取玩家状态
        /// </summary>
        public PlayerData PlayerData { get; private set; }

        /// <summary>
        /// 是否在跳跃
        /// </summary>
        protected bool IsJump { get; private set; }

        /// <summary>
        /// 摇杆
        /// </summary>
        public ETCJoystick EtcJoystick { get; private set; }

        /// <summary>
        /// 获取移动速度
        /// </summary>
        public float GetMoveSpeed
        {
            // Valid only between OnShow and OnHide, because OnHide sets PlayerData to null.
            get
            {
                return PlayerData.MoveSpeed;
            }
        }
        
        /// <summary>
        /// 玩家动画
        /// </summary>
        public Animator PlayerAnimator { get; private set; }
        
        protected override void OnShow(object userData)
        {
            base.OnShow(userData);
            // userData must be a PlayerData; the cast throws for any other type. The per-show
            // fields below are reset because a recycled entity still holds values from its
            // previous show.
            PlayerData = (PlayerData) userData;
            Debug.Log(PlayerData.HP);
            _isGetJoystic = false;
            checkJumpCount = 0;
            stagePropertyType = StagePropertyType.None;
            CachedTransform.localPosition = PlayerData.Position;
            
            // GetOrAddComponent reuses a controller that already exists. Enabling it undoes the
            // disable that WaitToDie applied on an earlier death.
            characterController = gameObject.GetOrAddComponent<CharacterController>();
            characterController.enabled = true;
            IsJump = false;
            // Must come before InitFsm and before any subscribed handler runs, since both read
            // PlayerAnimator.
            InitAnimatorInfo();
            RegistGameEvent();
            // The initial HP is sent with Fire, which the event manager queues for a later update.
            // The HP events after damage and revive use FireNow instead.
            FirePlayerHpChangeEvent();
            // Both lines look up the first ProjectorShadowDummy among the children; the first
            // moves its object onto the projector layer and the second doubles its scale.
            GetComponentInChildren<ProjectorShadowDummy>().gameObject.layer = Constant.Layer.GlobalProjectorLayer;
            GetComponentInChildren<ProjectorShadowDummy>().transform.localScale=Vector3.one*2f;
            PublicComponentCenter.NativeMsgReceiver.SetPlayer(this);
            InitFsm();
        }

        /// <summary>
        /// Unsubscribes before base.OnHide so that no handler runs on the hidden entity, which has
        /// no PlayerData until its next show.
        /// </summary>
        protected override void OnHide(object userData)
        {
            PlayerData = null;
            _isGetJoystic = false;
            characterController = null;
            UnRegistGameEvent();
            base.OnHide(userData);
        }

        protected override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);
            // The player's world position is passed to the spawn utility on every update.
            BornPointUtility.SetPlayerPosition(CachedTransform.position);
            // The joystick may not exist yet when the player appears, so the lookup repeats each
            // update until it succeeds. SetMoveSpeedValue clears the flag again if the control is
            // destroyed.
            if (!_isGetJoystic)
            {
                EtcJoystick = ETCInput.GetControlJoystick("Joystick");
                if (EtcJoystick != null)
                {
                    // The horizontal axis turns at RotateSpeed and the vertical axis moves at
                    // MoveSpeed.
                    EtcJoystick.axisX.speed = PlayerData.RotateSpeed;
                    EtcJoystick.axisY.speed = PlayerData.MoveSpeed;
                    _isGetJoystic = true;
                }
            }
            else
            {
                //设置移动速度
                if (IsCantMove)
                {
                    EtcJoystick.axisY.speed = 0;
                }
                else
                {
                    EtcJoystick.axisY.speed = PlayerData.MoveSpeed;
                }
            }

            //是否在空中，计数器让player落地和摇杆默认值为0
            if (IsJump && IsGrounded())
            {
                if (checkJumpCount <= 4)
                {
                    checkJumpCount = checkJumpCount + 1;
                }
                else
                {
                    IsJump = false;
                    // Sends false, meaning the player has landed.
                    SendIsGroundEvent(IsJump);
                    checkJumpCount = 0;
                }
            }

            //设置动画
            SetMoveSpeedValue();
        }

        /// <summary>
        /// Also subscribed to GameSuccessEventArgs, so a win hides the player as well as moving it
        /// in OnGameOver.
        /// </summary>
        private void OnReturnToMenu(object sender, GameEventArgs e)
        {
            Debug.Log("Player OnRenturnToMenu");
            HideEntitySafe();
        }

        private void OnGameRestart(object sender, GameEventArgs e)
        {
            HideEntitySafe();
        }

        /// <summary>
        /// Runs on both game over and game success, and only sets the position to (0, 1, 0).
        /// </summary>
        private void OnGameOver(object sender, GameEventArgs e)
        {
            CachedTransform.position = Vector3.up;
        }

        private void OnOpenUiFormSuccess(object sender, GameEventArgs e)
        {
            OpenUIFormSuccessEventArgs ne = (OpenUIFormSuccessEventArgs) e;
            if (ne == null)
            {
                Debug.Log("事件为空");
                return;
            }

            // Only forms opened with a Player as user data pass this check, which is how
            // OnApplyDamage opens the revive form. Success events for other forms are ignored.
            if (ne.UserData == null || ne.UserData.GetType() != GetType())
            {
                Debug.Log("逻辑不匹配");
                return;
            }

            // The first callback requests a rewarded video under the revive key; the second fires
            // game over when the revive is declined.
            if (ne.UIForm.Logic.GetType() == typeof(TipsSmallForm))
            {
                Debug.Log("死亡打开提示界面成功");
                ((TipsSmallForm) ne.UIForm.Logic).Refresh("再给我一次<color=cyan>机会</color>！", "原地复活", (() =>
                {
                    GameEntry.Ad.ShowRewardedVideoAd("Setting.ReLife");
                }), () =>
                {
                    GameEntry.Event.Fire(this, ReferencePool.Acquire<GameOverEventArgs>());
                });
                GameEntry.Platform.SetReLifeState(false);
            }
        }
        
        private void OnPlayerAttack1(object sender, GameEventArgs e)
        {
            // Attacks are ignored in the air, and also while layer 1 is in Punch3, Skill1, Skill2
            // or any transition (see IsCanAttack).
            if (IsJump)
            {
                return;
            }
            
            if (!IsCanAttack)
            {
                return;
            }
            InternalSetTrigger("Attack1");
        }

        private void OnPlayerJump(object sender, GameEventArgs e)
        {
            // A jump starts only from the ground. IsJump then stays set until OnUpdate has counted
            // enough grounded updates.
            if (IsGrounded())
            {
                IsJump = true;
                InternalSetTrigger("Jump");
                SendIsGroundEvent(IsJump);
            }

            // Runs on every jump event, but the button is looked up only while the reference is
            // still null.
            GetEtcBtn(ref jumpBtn, "JumpBtn");
        }
        
        private void OnPlayerSkill1(object sender, GameEventArgs e)
        {
            // Skills are blocked only while jumping; unlike attacks, they do not check the
            // animator state here.
            if (IsJump)
            {
                return;
            }
            InternalSetTrigger("Skill1");
        }

        private void OnPlayerSkill2(object sender, GameEventArgs e)
        {
            if (IsJump)
            {
                return;
            }

            InternalSetTrigger("Skill2");
        }

        private void GetEtcBtn(ref ETCButton button, string btnName)
        {
            if (button == null)
            {
                button = ETCInput.GetControlButton(btnName);
            }
        }
        
        /// <summary>
        /// 广播角色血量变更事件
        /// </summary>
        private void FirePlayerHpChangeEvent()
        {
            // The args come from ReferencePool and are handed to the event manager, so this method
            // keeps no reference to them.
            PlayerHpChangeEventArgs ne = ReferencePool.Acquire<PlayerHpChangeEventArgs>();
            ne.Fill(PlayerData.HP, PlayerData.MaxHP, PlayerData.HPRatio);
            GameEntry.Event.Fire(this, ne);
        }
        
        /// <summary>
        /// 广播角色落地测试
        /// </summary>
        private void SendIsGroundEvent(bool jump)
        {
            PlayerJumpToGroundEventArgs ne = ReferencePool.Acquire<PlayerJumpToGroundEventArgs>();
            ne.Fill(jump);
            // FireNow dispatches at once, so listeners learn of the jump or landing in the same
            // update.
            GameEntry.Event.FireNow(this, ne);
        }

        /// <summary>
        /// 广播角色飞行落地测试
        /// </summary>
        /// <param name="fly"></param>
        private void SendFlyingToGroundEvent(bool fly)
        {
            PlayerFlyingToGroundEventArgs ne = ReferencePool.Acquire<PlayerFlyingToGroundEventArgs>();
            ne.Fill(fly);
            GameEntry.Event.FireNow(this, ne);
        }

        public bool IsIgnoreDefense()
        {
            // True only while the last property picked up is IgnoreDefense. OnShow resets it to
            // None.
            return stagePropertyType == StagePropertyType.IgnoreDefense;
        }

        /// <summary>
        /// 跳跃检测
        /// </summary>
        private bool IsGrounded()
        {
            // Works out the bottom end of a test capsule. With the transform at y 0, extents.y 1
            // and radius 0.5, tempPos.y becomes 0 - 1 + 0.5 - 0.1 = -0.6.
            var extentsY = characterController.bounds.extents.y;
            var tempPos = CachedTransform.position;
            tempPos.y = tempPos.y - extentsY + characterController.radius - 0.1f;

            Debug.DrawRay(characterController.bounds.center, tempPos, Color.black);
            // Only colliders on the building layer count as ground; the mask is one bit shifted by
            // that layer's index.
            if (Physics.CheckCapsule(characterController.bounds.center, tempPos, characterController.radius,
                1 << Constant.Layer.BuildingLayer))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 攻击
        /// </summary>
        /// <param name="distance"></param>
        /// <param name="attackedRadius"></param>
        public void AttackedEnemy(float distance, float attackedRadius)
        {
            AIUtility.PlayerAttack(this, distance, attackedRadius, DamageForceType.None, 0f);
        }

        public override ImpactData GetImpactData()
        {
            // Builds the impact values from the current PlayerData on every call.
            return new ImpactData(PlayerData.Camp, PlayerData.HP, PlayerData.AttackPower, PlayerData.Defense);
        }

        public override void OnApplyDamage(Entity attacker, int damageHp,bool isPlayAnimation)
        {
            // HP is not clamped and may go below zero; the check below uses <= 0.
            PlayerData.HP -= damageHp;
            if (isPlayAnimation)
            {
                // Unity's integer Random.Range excludes its upper bound, so this gives 1 or 2 and
                // picks "Attacked1" or "Attacked2".
                int randomValue = Random.Range(1, 3);
                // The hit reaction plays only when IsCanAttacked allows it, while HP and the sound
                // are applied on every hit.
                if (IsCanAttacked)
                {
                    PlayerAnimator.SetTrigger("Attacked" + randomValue);
                }
            }
            //播放受击音效
            GameEntry.Sound.PlaySoundMp3(SoundType.PlayerAttacked, null);
            PlayerHpChangeEventArgs ne = ReferencePool.Acquire<PlayerHpChangeEventArgs>();
            ne.Fill(PlayerData.HP, PlayerData.MaxHP, PlayerData.HPRatio);
            // Dispatched at once, so HP listeners update before the death handling below.
            GameEntry.Event.FireNow(this, ne);

            if (PlayerData.HP <= 0)
            {
                // Without revive, WaitToDie fires game over once the player is grounded. With
                // revive, the tips form is opened instead.
                if (!GameEntry.Platform.IsAllowReLife)
                {
                    // Without relife, WaitToDie fires GameOver once grounded.
                    StartCoroutine(WaitToDie());
                }
                else
                {
                    GameEntry.Platform.SetReLifeState(false);
                    // The player is passed as user data so that OnOpenUiFormSuccess can recognise
                    // this form.
                    GameEntry.UI.OpenUIForm(UIFormId.TipsSmallForm, this);
                    Debug.Log("死亡打开提示界面");
                }

                // Runs after either the revive path or the game-over path has been started.
                OnDead(attacker);
            }
        }

        protected override void OnDead(Entity attacker)
        {
            // After the base death handling, plays the Die trigger and the death sound.
            base.OnDead(attacker);

            PlayerAnimator.SetTrigger("Die");
            GameEntry.Sound.PlaySoundMp3(SoundType.PlayerDie, null);
        }

        /// <summary>
        /// 增加角色的属性
        /// </summary>
        /// <param name="stageProperty"></param>
        public void AddProperty(StagePropertyType stageProperty)
        {
            // Only one property is held at a time, so a new pick-up replaces the previous one.
            // Only SlowDown also broadcasts an event.
            stagePropertyType = stageProperty;
            if (stageProperty == StagePropertyType.SlowDown)
            {
                GameEntry.Event.Fire(this, ReferencePool.Acquire<PlayerSlowDownEventArgs>());
            }
        }

        /// <summary>
        /// Checks the ground once per frame, so a player who dies in the air lands before game
        /// over. Once grounded, the controller is disabled, and after 0.1 seconds game over is
        /// fired and the entity is hidden.
        /// </summary>
        private IEnumerator WaitToDie()
        {
            while (!IsGrounded())
            {
                yield return null;
            }

            characterController.enabled = false;
            yield return new WaitForSeconds(0.1f);
            //此处发送死亡事件
            GameEntry.Event.Fire(this, ReferencePool.Acquire<GameOverEventArgs>());
            HideEntitySafe();
        }

        private void OnTriggerEnter(Collider co)
        {
            // Touching any collider on the water pool layer fires game over at once; the player is
            // not hidden here.
            if (co.gameObject.layer == Constant.Layer.WaterPoolrLayer)
            {
                GameEntry.Event.Fire(this, ReferencePool.Acquire<GameOverEventArgs>());
            }
        }

        /// <summary>
        /// These setters forward to PlayerAnimator and are used by the FSM states and the input
        /// handlers.
        /// </summary>
        public void InternalSetTrigger(string trigger)
        {
            PlayerAnimator.SetTrigger(trigger);
        }

        public void InternalSetBool(string key, bool value)
        {
            PlayerAnimator.SetBool(key, value);
        }

        public void InternalSetFloat(string key, float value)
        {
            PlayerAnimator.SetFloat(key, value);
        }

        public void InternalSetInt(string key, int value)
        {
            PlayerAnimator.SetInteger(key, value);
        }

        public bool IsCantMove
        {
            get
            {
                // Every check reads animator layer 1. Any state not in this list counts as able to
                // move.
                return PlayerAnimator.GetCurrentAnimatorStateInfo(1).IsName("Attack1") ||
                       PlayerAnimator.GetCurrentAnimatorStateInfo(1).IsName("Punch2") ||
                       PlayerAnimator.GetCurrentAnimatorStateInfo(1).IsName("Punch3") ||
                       PlayerAnimator.GetCurrentAnimatorStateInfo(1).IsName("Skill1") ||
                       PlayerAnimator.GetCurrentAnimatorStateInfo(1).IsName("Skill2_1") ||
                       PlayerAnimator.GetCurrentAnimatorStateInfo(1).IsName("Skill2_2") ||
                       PlayerAnimator.GetCurrentAnimatorStateInfo(1).IsName("Skill2_3");
            }
        }

        public bool IsCanAttack
        {
            get
            {
                // Requires IsCanSkill and also that layer 1 is not in a transition.
                return IsCanSkill &&
                       !PlayerAnimator.IsInTransition(1);
            }
        }

        public bool IsCanSkill
        {
            get
            {
                return !PlayerAnimator.GetCurrentAnimatorStateInfo(1).IsName("Punch3") &&
                       !PlayerAnimator.GetCurrentAnimatorStateInfo(1).IsName("Skill1") &&
                       !PlayerAnimator.GetCurrentAnimatorStateInfo(1).IsName("Skill2");
            }
        }
        
        public bool IsCanAttacked
        {
            get
            {
                // False during attack, punch and hit states on layer 1, and also whenever
                // IsCanAttack is false.
                return !PlayerAnimator.GetCurrentAnimatorStateInfo(1).IsName("Attack1") &&
                       !PlayerAnimator.GetCurrentAnimatorStateInfo(1).IsName("Punch2") &&
                       !PlayerAnimator.GetCurrentAnimatorStateInfo(1).IsName("Attacked1") &&
                       !PlayerAnimator.GetCurrentAnimatorStateInfo(1).IsName("Attacked2") &&
                       !PlayerAnimator.GetCurrentAnimatorStateInfo(1).IsName("Punch3") &&
                       IsCanAttack;
            }
        }
        
        /// <summary>
        /// Feeds the vertical joystick value into the MoveSpeed parameter whether or not the player
        /// is grounded.
        /// </summary>
        private void SetMoveSpeedValue()
        {
            if (EtcJoystick != null && PlayerAnimator != null)
            {
                if (IsGrounded())
                {
                    PlayerAnimator.SetFloat("MoveSpeed", EtcJoystick.axisY.axisValue);
                }
                else
                {
                    PlayerAnimator.SetFloat("MoveSpeed", EtcJoystick.axisY.axisValue);
                }
            }
            else
            {
                // A destroyed joystick counts as false in Unity's object test, so the flag is
                // cleared and OnUpdate looks the joystick up again.
                if (!EtcJoystick)
                {
                    _isGetJoystic = false;
                }
            }
        }

        private void InitAnimatorInfo()
        {
            // Uses the first Animator among the children and makes sure it has a PlayerAnimation
            // linked back to this player, adding one if it is absent.
            PlayerAnimator = GetComponentInChildren<Animator>();
            PlayerAnimation mAnimation = PlayerAnimator.GetComponent<PlayerAnimation>();
            if (!mAnimation)
            {
                mAnimation = PlayerAnimator.gameObject.AddComponent<PlayerAnimation>();
            }

            if (!mAnimation)
            {
                Log.Warning("初始化动画控制器失败");
            }

            mAnimation.Player = this;
        }

        private void ShowParticle(ParticleSystem[] particleSystems, bool isShow)
        {
            // Plays or stops every system in the array; the array must not be null.
            for (int i = 0; i < particleSystems.Length; i++)
            {
                if (isShow)
                {
                    particleSystems[i].Play();
                }
                else
                {
                    particleSystems[i].Stop();
                }
            }
        }
        
        private void RegistGameEvent()
        {
            // Each subscription here needs a matching Unsubscribe in UnRegistGameEvent, because
            // the pooled entity subscribes again on every show. GameSuccessEventArgs is bound to
            // two handlers.
            GameEntry.Event.Subscribe(PlayerJumpEventArgs.EventId, OnPlayerJump);
            GameEntry.Event.Subscribe(PlayerAttack1EventArgs.EventId, OnPlayerAttack1);
            GameEntry.Event.Subscribe(PlayerSkill1EventArgs.EventId, OnPlayerSkill1);
            GameEntry.Event.Subscribe(PlayerSkill2EventArgs.EventId, OnPlayerSkill2);
            GameEntry.Event.Subscribe(GameOverEventArgs.EventId, OnGameOver);
            GameEntry.Event.Subscribe(GameSuccessEventArgs.EventId, OnGameOver);
            GameEntry.Event.Subscribe(RestartGameEventArgs.EventId, OnGameRestart);
            GameEntry.Event.Subscribe(GameSuccessEventArgs.EventId, OnReturnToMenu);
            GameEntry.Event.Subscribe(OpenUIFormSuccessEventArgs.EventId, OnOpenUiFormSuccess);
            GameEntry.Event.Subscribe(ReturnToMenuEventArgs.EventId, OnReturnToMenu);
        }
        
        private void UnRegistGameEvent()
        {
            GameEntry.Event.Unsubscribe(PlayerJumpEventArgs.EventId, OnPlayerJump);
            GameEntry.Event.Unsubscribe(PlayerAttack1EventArgs.EventId, OnPlayerAttack1);
            GameEntry.Event.Unsubscribe(PlayerSkill1EventArgs.EventId, OnPlayerSkill1);
            GameEntry.Event.Unsubscribe(PlayerSkill2EventArgs.EventId, OnPlayerSkill2);
            GameEntry.Event.Unsubscribe(GameOverEventArgs.EventId, OnGameOver);
            GameEntry.Event.Unsubscribe(GameSuccessEventArgs.EventId, OnGameOver);
            GameEntry.Event.Unsubscribe(RestartGameEventArgs.EventId, OnGameRestart);
            GameEntry.Event.Unsubscribe(GameSuccessEventArgs.EventId, OnReturnToMenu);
            GameEntry.Event.Unsubscribe(OpenUIFormSuccessEventArgs.EventId, OnOpenUiFormSuccess);
            GameEntry.Event.Unsubscribe(ReturnToMenuEventArgs.EventId, OnReturnToMenu);
        }

        public void ReLife()
        {
            // Restores HP to MaxHP, broadcasts the new value at once and plays the ReLife animator
            // trigger.
            PlayerData.HP = PlayerData.MaxHP;
            PlayerHpChangeEventArgs ne = ReferencePool.Acquire<PlayerHpChangeEventArgs>();
            ne.Fill(PlayerData.HP, PlayerData.MaxHP, PlayerData.HPRatio);
            GameEntry.Event.FireNow(this, ne);
            PlayerAnimator.SetTrigger("ReLife");
        }
    }
}
