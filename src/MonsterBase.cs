/*
 * Runs an enemy entity that chases and attacks the player. When shown, it reads its monster data,
 * places itself, subscribes to game events, resets its map marker and renderers, and sets up
 * navigation. Each update calls Patrol. Patrol chases and attacks the player inside view range and
 * otherwise wanders around the spawn point; aircraft shoot from weapon points instead of using the
 * melee animation. Damage lowers HP, fires an HP-change event and may play a hit reaction, while
 * knock-down runs as a coroutine whose velocities FixedUpdate applies to the rigidbody. Hiding
 * resets the map marker and removes the subscriptions made on show.
 */
using GameFramework;
using GameFramework.Event;
using UnityEngine;
using UnityEngine.AI;
using UnityGameFramework.Runtime;
using System.Collections;
namespace ThreeKingdomsZhaoyun
{
    public abstract class MonsterBase : TargetableObject
    {
        private AbsMonsterData _monsterData;
        /// <summary>
        /// Subclasses that return true skip the NavMeshAgent, hit and death animations and speed
        /// setup, spawn at a random fly point and shoot instead of triggering Attack1.
        /// </summary>
        protected virtual bool IsAircraft
        {
            get
            {
                return false;
            }
        }
        protected virtual AbsMonsterData MonsterData
        {
            get
            {
                return _monsterData;
            }
            set
            {
                _monsterData = value;
            }
        }
        /// <summary>
        /// originPos is recorded once in InitAiInfo and is the centre for random patrol points.
        /// nextPos is the current navigation target, used to tell when a patrol point has been
        /// reached.
        /// </summary>
        protected Vector3 originPos, nextPos;

        /// <summary>
        /// Looks up the entity stored under the "PlayerId" data node and caches its transform,
        /// along with the Player component that AttackPlayer uses. The cache stays empty while no
        /// such entity with a Player exists, so later reads retry the lookup.
        /// </summary>
        protected Transform PlayerTransform
        {
            get
            {
                if (!playerTransform)
                {
                    int playerId = GameEntry.DataNode.GetData<VarInt>("PlayerId");
                    Entity entity = GameEntry.Entity.GetEntity(playerId);
                    if (entity)
                    {
                        playerEntity = entity.GetComponent<Player>();
                        if (playerEntity)
                            playerTransform = GameEntry.Entity.GetEntity(playerId).transform;
                        else
                            playerTransform = null;
                    }
                    else playerTransform = null;
                }
                return playerTransform;
            }

        }
        /// <summary>
        ///临时代码，英雄数据获取不到，暂时只能获取玩家
        /// </summary>
        private Transform playerTransform;
        /// <summary>
        /// Set while chasing; ReturnToPatrol uses it to send the agent back to originPos once after
        /// the player leaves view range.
        /// </summary>
        protected bool isInBattleState = false;
        protected NavMeshAgent nma;
        private Rigidbody _rigidbody;
        private CapsuleCollider capsule;
        protected RaycastHit hit;
        protected Player playerEntity;
        protected Animator animator;
        /// <summary>
        /// timer only advances inside TryAttack, so cooldown progress pauses while the player is
        /// out of attack range; attackCd holds the current randomized cooldown.
        /// </summary>
        protected float timer = 0;
        protected float attackCd = 0;
        /// <summary>
        /// SetVelocity queues fixedVelocity and updateVelocity; the next physics step applies the
        /// queued value once, which keeps coroutine velocity changes in step with physics.
        /// </summary>
        private Vector3 fixedVelocity;
        private bool updateVelocity = false;
        BulletData bulletData;
        /// <summary>
        ///临时解决武器点
        /// </summary>
        [SerializeField]
        WeaponPoint[] weaponPoint;
        protected MonsterMap MonsterMap;

        protected override void OnShow(object userData)
        {
            base.OnShow(userData);
            // userData must be an AbsMonsterData, otherwise the cast throws.
            MonsterData = (AbsMonsterData)userData;
            attackCd = MonsterData.AttackCd;
            if (IsAircraft)
                CachedTransform.position = BornPointUtility.GetRandomFlyPoint();
            else
                CachedTransform.position = MonsterData.Position;
            RegisterGameEvent();
            SetActiveInMap(true);
            InitLayerInfo();
            ResetRendererState();
            // Runs last so originPos captures the spawn position set above.
            InitAiInfo();
        }
        protected override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);
            Patrol();
        }
        protected override void OnHide(object userData)
        {
            // Unity's bool test is false when OnShow never assigned the map or the component was
            // destroyed.
            if (MonsterMap)
                MonsterMap.Reset();
            UnRegisterGameEvent();
            base.OnHide(userData);
        }
        /// <summary>
        /// Unity physics-step message; it forwards to OnFixedUpdate so velocities queued by
        /// KnockDownSequence take effect.
        /// </summary>
        private void FixedUpdate()
        {
            OnFixedUpdate();
        }
        public override ImpactData GetImpactData()
        {
            // A snapshot of the current camp, HP, attack power and defense, taken at call time.
            return new ImpactData(MonsterData.Camp, MonsterData.HP, MonsterData.AttackPower, MonsterData.Defense);
        }

        public override void OnApplyDamage(Entity attacker, int damageHp, bool isPlayAnimation)
        {
            // HP is reduced before the event fires, so listeners see the new value.
            MonsterData.HP -= damageHp;
            SendHpChangeEnvent();
            if (isPlayAnimation && !IsAircraft)
            {
                // Unity's integer Range excludes the maximum, so num is 1 or 2 and the trigger
                // becomes "Attacked1" or "Attacked2".
                int num = UnityEngine.Random.Range(1, 3);
                // A hit reaction starts only when animator layer 1 is not already in a hit,
                // knock-down, die or stand-up state, so none of those get interrupted.
                if (!animator.GetCurrentAnimatorStateInfo(1).IsName("Attacked1") &&
                    !animator.GetCurrentAnimatorStateInfo(1).IsName("Attacked2") &&
                    !animator.GetCurrentAnimatorStateInfo(1).IsName("KnockDown_Up") &&
                    !animator.GetCurrentAnimatorStateInfo(1).IsName("KnockDown_Down") &&
                    !animator.GetCurrentAnimatorStateInfo(1).IsName("KnockDown_End") &&
                    !animator.GetCurrentAnimatorStateInfo(1).IsName("Die") &&
                    !animator.GetCurrentAnimatorStateInfo(1).IsName("StandUp"))
                    animator.SetTrigger("Attacked" + num);
            }
            if (IsDead)
            {
                OnDead(attacker);
            }
        }
        public override void ApplyDamage(Entity attacker, int damageHp, DamageForceType forceType = DamageForceType.None, float force = 0f)
        {
            base.ApplyDamage(attacker, damageHp, forceType, force);
            // Places the hit effect at 80% of the capsule height above the root; for a height of 2
            // that is 1.6 units up.
            AIUtility.ShowHitEffect(CachedTransform.position + Vector3.up * capsule.height * 0.8f);
        }
        protected override void OnDead(Entity attacker)
        {

            if (!IsAircraft)
            {
                // Skips the Die trigger when layer 1 already plays the knock-down death.
                if (!animator.GetCurrentAnimatorStateInfo(1).IsName("KnockDown_End_Die"))
                    animator.SetTrigger("Die");
                // With the agent disabled, Patrol returns early from now on.
                nma.enabled = false;
            }
            // Incubator values not listed below keep sound 12.
            int playeSoundId = 12;
            switch (MonsterData.Incubator)
            {
                case "Qiang1":
                case "Qiang2":
                case "Qiang3":
                case "Dao":
                    playeSoundId = 12;
                    break;
                case "ShuiJing":
                    playeSoundId = 36;
                    break;
                case "WuGong":
                    playeSoundId = 38;
                    break;
                case "Boss_ChuiZi":
                case "Boss_HuoGua":
                case "Boss_ZiAo":
                    playeSoundId = 39;
                    break;
            }
            GameEntry.Sound.PlaySoundMp3(playeSoundId);
            // Used without a null check, so this relies on OnShow having set MonsterMap.
            MonsterMap.Reset();
            SetActiveInMap(false);
            
            base.OnDead(attacker);
        }

        protected virtual void Patrol()
        {
            // Returns early with no agent (aircraft never get one here), a disabled agent (dead or
            // knocked down), a dead monster, or no player.
            if (nma == null || !nma.enabled || IsDead || PlayerTransform == null)
                return;
            if (PlayerTransform != null && Vector3.Distance(CachedTransform.position, PlayerTransform.position) < MonsterData.ViewableRange)
            {
                isInBattleState = true;
                // The agent's remaining path and the straight-line distance must both be under
                // AttackDistance, so the monster does not attack while its path is still long.
                if (nma.remainingDistance < MonsterData.AttackDistance && Vector3.Distance(CachedTransform.position, PlayerTransform.position) < MonsterData.AttackDistance)
                {
                    nextPos = CachedTransform.position;
                    nma.SetDestination(CachedTransform.position);
                    animator.SetFloat("MoveSpeed", 0);
                    // The look target keeps the monster's own height, so it only turns around the
                    // vertical axis.
                    CachedTransform.LookAt(new Vector3(PlayerTransform.position.x, CachedTransform.position.y, PlayerTransform.position.z));
                    TryAttack();
                }
                else
                {
                    animator.SetFloat("MoveSpeed", 1);
                    // The target is one unit short of the player along the monster's facing;
                    // facing +z toward a player at (0,0,10), the target is (0,0,9).
                    nextPos = PlayerTransform.position - CachedTransform.forward;
                    nma.SetDestination(PlayerTransform.position - CachedTransform.forward);
                }
            }
            else ReturnToPatrol();
        }
        /// <summary>
        /// The first call after battle only heads back to originPos. Later calls pick a new random
        /// point once the monster is near its target or a building blocks the way.
        /// </summary>
        protected virtual void ReturnToPatrol()
        {
            if (isInBattleState)
            {
                isInBattleState = false;
                nma.SetDestination(originPos);
                return;
            }
            // Arrival needs both the path remainder and the straight distance to nextPos under
            // PatrolMinDeviation; a building within 2 units ahead also forces a new point.
            if ((nma.remainingDistance < MonsterData.PatrolMinDeviation && Vector3.Distance(CachedTransform.position, nextPos) < MonsterData.PatrolMinDeviation) ||
                HitCollider())
            {
                nextPos = GetRandomPos();
                nma.SetDestination(nextPos);
            }
            else if (!HitCollider() && nma.remainingDistance < MonsterData.PatrolMinDeviation)
            {
                nextPos = GetRandomPos();
                nma.SetDestination(nextPos);
            }
            animator.SetFloat("MoveSpeed", 1);
        }
        protected void TryAttack()
        {
            // Called once per frame while in range, so this adds frame time.
            timer += Time.deltaTime;
            if (timer > attackCd)
            {
                // Attack
                OnTryAttack();
                // Subtracting keeps the overshoot: with a cooldown of 3 and a timer of 3.02, the
                // timer restarts at 0.02.
                timer -= attackCd;
                // The next cooldown is random between 0.5 and AttackCd; the first one after OnShow
                // is the full AttackCd.
                attackCd = UnityEngine.Random.Range(0.5f, MonsterData.AttackCd);
                
                if (!IsAircraft)
                {
	                // Skips the trigger while Attack1 already plays, so a repeat does not queue
	                // up.
	                if (!animator.GetCurrentAnimatorStateInfo(1).IsName("Attack1"))
	                {
		                animator.SetTrigger("Attack1");
	                   
	                }

                }
                else
                {
                    Shoot();
                }
            }
        }

        protected virtual void OnTryAttack(){}

        public override void ForceBack(float force, Vector3 center, float radius)
        {
            // Uses the rigidbody captured in InitAiInfo.
            _rigidbody.AddExplosionForce(force, center, radius);
        }
        /// <summary>
        /// Disables the agent so physics moves the body, then launches it back and up at twice the
        /// force; a force of 3 gives (-forward + up) * 6. It waits for the apex and for landing,
        /// then eases horizontal speed to zero. A dead monster triggers KnockDie and keeps the
        /// agent off; otherwise it stands up and the agent is re-enabled 1.5 seconds later.
        /// </summary>
        public override IEnumerator KnockDownSequence(float force)
        {
            nma.enabled = false;
            animator.SetTrigger("KnockDown_Up");
            SetVelocity((-transform.forward + transform.up) * force * 2f);
            // One physics step lets OnFixedUpdate apply the launch velocity before the loop below
            // reads the vertical speed.
            yield return new WaitForFixedUpdate();
            while (_rigidbody.velocity.y >= 0)
            {
                yield return new WaitForFixedUpdate();
            }
            animator.SetTrigger("KnockDown_Down");
            while (!IsGrounded())
                yield return new WaitForFixedUpdate();
            animator.SetTrigger("KnockDown_End");
            float t = 0;
            float speed = 4f;
            Vector3 fromVelocity = _rigidbody.velocity;
            while (t < 1f)
            {
                // At t = 0 this keeps the landing horizontal velocity and adds one gravity step to
                // the vertical speed; at t = 1 only the vertical speed remains.
                SetVelocity(Vector3.Lerp(new Vector3(fromVelocity.x, (_rigidbody.velocity.y + Physics.gravity.y * Time.fixedDeltaTime), fromVelocity.z), new Vector3(0, _rigidbody.velocity.y, 0), t));
                // t grows by four times the frame time, so the blend lasts roughly a quarter
                // second.
                t += Time.deltaTime * speed;
                yield return new WaitForFixedUpdate();
            }
            if (IsDead)
            {
                animator.SetTrigger("KnockDie");
                yield break;
            }
            yield return new WaitForSeconds(1f);
            animator.SetTrigger("StandUp");
            yield return new WaitForSeconds(0.5f);
            nma.enabled = true;
        }

        protected virtual void SendHpChangeEnvent()
        {
            MonsterInfoChangeEventArgs monsterInfoChangeEventArgs = ReferencePool.Acquire<MonsterInfoChangeEventArgs>();
            monsterInfoChangeEventArgs.MonsterName = MonsterData.Name;
            monsterInfoChangeEventArgs.HpPercent = MonsterData.HPRatio;
            // Produces text such as "40/100" from current and maximum HP.
            monsterInfoChangeEventArgs.HpString = string.Format("{0}/{1}", MonsterData.HP, MonsterData.MaxHP);
            monsterInfoChangeEventArgs.HeadName = MonsterData.HeadName;
            GameEntry.Event.Fire(this, monsterInfoChangeEventArgs);
        }

        protected void OnGameOver(object sender, GameEventArgs e)
        {
            // Game over, restart and game success all lead to the same hide call.
            HideEntitySafe();
        }

        protected void OnReturnToMenu(object sender, GameEventArgs e)
        {
            HideEntitySafe();
        }

        protected void OnGameRestart(object sender, GameEventArgs e)
        {
            HideEntitySafe();
        }

        protected virtual void OnSlowDownStageProperty(object sender, GameEventArgs e)
        {
            // Halving applies again on each event, so two events leave a quarter of the original
            // speed, and the change stays in MonsterData. For aircraft, SetSpeed returns early, so
            // only the data changes.
            MonsterData.MoveSpeed /= 2f;
            SetSpeed();
        }

        public void AttackPlayer()
        {
            // playerEntity is only set once the PlayerTransform getter has found the player.
            AIUtility.MonsterHitPlayer(this, playerEntity);
        }
        /// <summary>
        /// 逻辑动画出现的动画事件
        /// </summary>
        public void Attack()
        {
            AttackPlayer();
        }

        public virtual void Shoot()
        {
            // Fires one bullet and plays one sound per weapon point; bulletData ends up holding
            // the last bullet created.
            foreach (var item in weaponPoint)
            {
                bulletData = new BulletData(GameEntry.Entity.GenerateSerialId(), 25)
                {
                    Camp = CampType.Enemy,
                    Position = item.transform.position,
                    Rotation = item.transform.rotation,
                    Monster = this
                };
                GameEntry.Entity.ShowBullet(bulletData);
                GameEntry.Sound.PlaySoundWav(13);
            }
        }
        //前方一定距离有碰撞体返回true,没有返回false;参数：距离和层级
        protected virtual bool HitCollider()
        {
            // The ray starts 0.05 above the root and checks 2 units forward, only against the
            // building layer.
            return Physics.Raycast(CachedTransform.position + Vector3.up * 0.05f, CachedTransform.forward, 2f, 1 << Constant.Layer.BuildingLayer);
        }
        protected Vector3 GetRandomPos()
        {
            // Picks a point uniformly in a square around originPos at the same height; with
            // originPos (10,0,10) and ActiveRange 5, x and z each fall in 5 to 15.
            return new Vector3(UnityEngine.Random.Range(originPos.x - MonsterData.ActiveRange, originPos.x + MonsterData.ActiveRange),
                                originPos.y,
                                UnityEngine.Random.Range(originPos.z - MonsterData.ActiveRange, originPos.z + MonsterData.ActiveRange));
        }

        protected virtual void InitAnimatorInfo<T>() where T : AbsMonsterAnimation
        {
            animator = GetComponentInChildren<Animator>();
            // Links the animation component of type T on the animator's object back to this
            // monster, adding the component if needed.
            animator.gameObject.GetOrAddComponent<T>().Monster = gameObject.GetComponent<MonsterBase>();
        }

        protected void SetSpeed()
        {
            if (IsAircraft)
                return;
            // Agent speed, turn rate, acceleration and animator playback speed are all derived
            // from MoveSpeed.
            nma.speed = AIUtility.CalculateMoveSpeed(MonsterData.MoveSpeed);
            nma.angularSpeed = AIUtility.CalculateRotateSpeed(MonsterData.MoveSpeed);
            nma.acceleration = AIUtility.CalculateAcceleration(MonsterData.MoveSpeed);
            animator.speed = AIUtility.CalculateAnimatorSpeed(MonsterData.MoveSpeed);
        }

        private void ResetRendererState()
        {
            // Turns on the renderers found on active children each time the entity is shown.
            Renderer[] renderers = CachedTransform.GetComponentsInChildren<Renderer>();
            foreach (var item in renderers)
            {
                item.enabled = true;
            }
        }
        private void SetActiveInMap(bool isActive)
        {
            // Requires a direct child named "MonsterMap"; Find returns null otherwise, and the
            // next call throws.
            CachedTransform.Find("MonsterMap").gameObject.SetActive(isActive);
        }
        private void InitLayerInfo()
        {
            // The whole hierarchy goes to the monster layer first, then the map child is moved to
            // the map layer; in the reverse order the recursive call would overwrite the map
            // layer.
            CachedTransform.gameObject.SetLayerRecursively(Constant.Layer.MonsterLayer);
            GameObject mapObj = CachedTransform.Find("MonsterMap").gameObject;
            mapObj.layer = Constant.Layer.MapLayer;
            MonsterMap = mapObj.GetOrAddComponent<MonsterMap>();
            MonsterMap.Reset();
            MonsterMap.SetMaxDistance(30f);
        }
        private void InitAiInfo()
        {
            originPos = CachedTransform.position;
            capsule = GetComponent<CapsuleCollider>();
            if (!IsAircraft)
            {
                // Ground monsters reuse an existing agent or add one, sized to the capsule, and
                // start walking to a first random patrol point.
                nma = GetComponent<NavMeshAgent>();
                if (!nma)
                    nma = gameObject.AddComponent<NavMeshAgent>();
                nma.enabled = true;
                nma.height = capsule.height;
                nma.radius = capsule.radius;
                nextPos = GetRandomPos();
                nma.SetDestination(nextPos);
            }
            _rigidbody = GetComponent<Rigidbody>();
            // Replaces any serialized weapon points with those found on children.
            weaponPoint = GetComponentsInChildren<WeaponPoint>();
        }

        private void SetRigidbodyAndColliderInfo(bool enable)
        {
            GetComponent<Collider>().enabled = enable;
            // Adds a Rigidbody if missing; an enabled collider goes with a non-kinematic body, a
            // disabled one with a kinematic body.
            CachedTransform.gameObject.GetOrAddComponent<Rigidbody>().isKinematic = !enable;
        }
        private void SetVelocity(Vector3 velocity)
        {
            fixedVelocity = velocity;
            updateVelocity = true;
        }

        public void OnFixedUpdate()
        {
            if (updateVelocity)
            {
                // The queued velocity is applied once, then cleared.
                _rigidbody.velocity = fixedVelocity;
                updateVelocity = false;
            }
        }
        public bool IsGrounded()
        {
            float extentsHeight = capsule.bounds.extents.y;
            Vector3 bottom = capsule.bounds.center;
            // The lower sphere reaches 0.05 below the collider's bottom. With extents 1 and radius
            // 0.5, the end point sits 0.55 below the centre and the check reaches 1.05 down.
            bottom.y -= extentsHeight - capsule.radius + 0.05f;
            Debug.DrawRay(capsule.bounds.center, -Vector3.up * extentsHeight, Color.black);//检测范围线
            // Only colliders on the building layer count as ground.
            if (Physics.CheckCapsule(capsule.bounds.center, bottom, capsule.radius, 1 << Constant.Layer.BuildingLayer))
            {
                return true;
            }
            return false;
        }
        private void RegisterGameEvent()
        {
            // Paired with UnRegisterGameEvent in OnHide; the same handler methods must be used for
            // unsubscribing to take effect.
            GameEntry.Event.Subscribe(GameOverEventArgs.EventId, OnGameOver);
            GameEntry.Event.Subscribe(RestartGameEventArgs.EventId, OnGameRestart);
            GameEntry.Event.Subscribe(GameSuccessEventArgs.EventId, OnReturnToMenu);
            GameEntry.Event.Subscribe(PlayerSlowDownEventArgs.EventId, OnSlowDownStageProperty);
        }

        private void UnRegisterGameEvent()
        {
            GameEntry.Event.Unsubscribe(GameOverEventArgs.EventId, OnGameOver);
            GameEntry.Event.Unsubscribe(RestartGameEventArgs.EventId, OnGameRestart);
            GameEntry.Event.Unsubscribe(GameSuccessEventArgs.EventId, OnReturnToMenu);
            GameEntry.Event.Unsubscribe(PlayerSlowDownEventArgs.EventId, OnSlowDownStageProperty);
        }
    }
}
