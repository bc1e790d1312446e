/*
 * Static combat and camp helpers shared by players and monsters. Damage is attack minus defense:
 * the player can bypass defense, and monster hits are halved. An area attack gathers colliders in
 * a sphere ahead of the player and then resolves each one. The camp relation table is filled once
 * by the static constructor with the lower camp first, and GetRelation reorders its arguments to
 * match. GetCamps builds each camp-and-relation answer once from GetRelation and then serves it
 * from a cache.
 */
using GameFramework;
using System.Collections.Generic;
using UnityEngine;

namespace ThreeKingdomsZhaoyun
{
    public static class AIUtility
    {
        /// <summary>
        /// Each unordered camp pair is stored once; lookups match because CampPair uses default
        /// struct equality over its two fields.
        /// </summary>
        private static Dictionary<CampPair, RelationType> s_CampPairToRelation = new Dictionary<CampPair, RelationType>();
        /// <summary>
        /// Filled lazily by GetCamps; the stored array itself is returned, so every caller shares
        /// it.
        /// </summary>
        private static Dictionary<KeyValuePair<CampType, RelationType>, CampType[]> s_CampAndRelationToCamps = new Dictionary<KeyValuePair<CampType, RelationType>, CampType[]>();

        /// <summary>
        /// Straight-line distance between the two transforms' world positions, in world units.
        /// </summary>
        public static float GetDistance(Entity fromEntity, Entity toEntity)
        {
            Transform fromTransform = fromEntity.CachedTransform;
            return (toEntity.CachedTransform.position - fromTransform.position).magnitude;
        }
        //玩家攻击怪物
        public static void PlayerAttack(Player attacker, TargetableObject target)
        {
            // Example: Attack 30 against Defense 12 gives 18. This value is only used on the
            // normal branch, not when defense is ignored.
            int currentDamage = attacker.GetImpactData().Attack - target.GetImpactData().Defense;
            //不破防
            if (attacker.IsIgnoreDefense())
            {
                // Defense bypass deals the full Attack, whatever the target's Defense.
                if (!target.IsDead)
                    target.ApplyDamage(attacker, attacker.GetImpactData().Attack);
                return;
            }
            else if (currentDamage > 0)
            {
                if (!target.IsDead)
                    target.ApplyDamage(attacker, currentDamage);
            }
        }
        //玩家,两个伤害方式，作用力的方式，玩家攻击
        public static void PlayerAttack(Player attacker, float distance, float attackedRadius, DamageForceType forceType = DamageForceType.None, float force = 0f)
        {
            // The sphere is centred `distance` units ahead along the player's forward axis, so the
            // hit zone moves as the player turns.
            Collider[] hits = GetPlayerHitTargets(attacker, distance, attackedRadius);
            ExcutePlayerHitTarget(attacker, hits, forceType, force);
        }
        //怪物攻击玩家
        public static void MonsterHitPlayer(TargetableObject attackerEntity, TargetableObject other)
        {
            if (attackerEntity == null || other == null)
            {
                return;
            }
            var attackerbaseImpactData = attackerEntity.GetImpactData();
            var otherbaseImpactData = other.GetImpactData();
            // Example: Attack 21 against Defense 8 gives 13, and integer halving makes that 6; a
            // Defense at or above Attack deals nothing.
            int currentDamage = attackerbaseImpactData.Attack - otherbaseImpactData.Defense;//取双方发伤害值
            currentDamage /= 2;
            if (currentDamage > 0)//大于0才造成伤害
            {
                if (!other.IsDead)
                    other.ApplyDamage(attackerEntity, currentDamage);
            }
        }
        //玩家 
        private static Collider[] GetPlayerHitTargets(Player attacker, float distance, float attackedRadius)
        {
            // `<<` binds tighter than `|`, so the mask covers both the monster layer and the
            // free-man layer.
            return Physics.OverlapSphere(
                attacker.transform.position + attacker.transform.forward * distance,
                attackedRadius, 1 << Constant.Layer.MonsterLayer | 1 << Constant.Layer.FreeManLayer);
        }
        //玩家攻击碰撞cd盒子对象
        private static void ExcutePlayerHitTarget(Player attacker,
            Collider[] targets, DamageForceType forceType = DamageForceType.None, float force = 0)
        {
            // Nothing to resolve when the sphere caught no colliders.
            if (targets.Length == 0)
            {
                return;
            }
            for (int i = 0; i < targets.Length; ++i)
            {
                //得到目标单位的TargetableObject 组件
                var other = targets[i].GetComponent<TargetableObject>();
                // Dead targets, and colliders without a TargetableObject, fall to the else branch,
                // which only notifies an ICanAttackedObject child, if there is one.
                if (other != null && !other.IsDead)
                {
                    //是否破防
                    if (attacker.IsIgnoreDefense())
                    {
                        // The force type and force are passed through so the target can react
                        // physically as well as lose HP.
                        other.ApplyDamage(attacker, attacker.GetImpactData().Attack, forceType, force);
                    }
                    else
                    {
                        int currentDamage = attacker.GetImpactData().Attack
                                   - other.GetImpactData().Defense;
                        if (currentDamage > 0)
                        {
                            other.ApplyDamage(attacker, currentDamage, forceType, force);//十字大招加特效
                        }
                    }
                }
                else
                {
                    // The attacker's transform is passed so the struck object knows where the hit
                    // came from.
                    var otherHead = targets[i].GetComponentInChildren<ICanAttackedObject>();
                    otherHead?.OnAttacked(attacker.transform);
                }
            }
        }

        public static void ShowHitEffect(Vector3 position)
        {
            //生成特效数据
            var effectRow = GameEntry.DataTable.GetDataTable<DREffect>().GetDataRow(24);//得到特效
            // A fresh serial id from the entity component keeps each effect instance distinct.
            var effectData = new EffectData(GameEntry.Entity.GenerateSerialId(), effectRow);
            effectData.Position = position;
            GameEntry.Entity.ShowHitEffect(effectData);
        }
        #region 事件发送
        public static void SendAttackFreeManEvent(object sender, float reduceTime)
        {
            // The event args come from the reference pool and are filled before being fired to
            // subscribers.
            var ne = ReferencePool.Acquire<AttackFreeManEventArgs>();
            ne.Fill(reduceTime);
            GameEntry.Event.Fire(sender, ne);
        }

        #endregion

        #region 速度转化相关：将数据表中填写的速度转化为缩小1倍的游戏世界速度
        //移动速度
        public static float CalculateMoveSpeed(float speed)
        {
            // Example: a table speed of 100 becomes 7.
            return 0.07f * speed;
        }
        //动画速度
        public static float CalculateAnimatorSpeed(float speed)
        {
            // Example: 100 becomes 2.
            return speed / 50f;
        }
        //动画跳转角度
        public static float CalculateRotateSpeed(float speed)
        {
            // Example: 100 becomes 240.
            return 2.4f * speed;
        }
        //加速度
        public static float CalculateAcceleration(float speed)
        {
            // Example: 100 becomes 16.
            return 0.16f * speed;
        }
        #endregion
        //攻击公式
        private static int CalcDamageHP(int attack, int defense)
        {
            // Formula attack²/(attack+defense): Attack 20 against Defense 5 gives 400/25 = 16.
            // Non-positive attack yields 0, and negative defense is treated as 0, so the divisor
            // stays positive.
            if (attack <= 0)
            {
                return 0;
            }
            if (defense < 0)
            {
                defense = 0;
            }
            return attack * attack / (attack + defense);
        }
        #region 敌对关系相关方法
        //阵营对，这是一个结构体
        private struct CampPair
        {
            /// <summary>
            /// Readonly fields make the pair immutable once it is used as a dictionary key.
            /// </summary>
            private readonly CampType m_First;
            private readonly CampType m_Second;

            public CampPair(CampType first, CampType second)
            {
                m_First = first;
                m_Second = second;
            }

            public CampType First
            {
                get
                {
                    return m_First;
                }
            }

            public CampType Second
            {
                get
                {
                    return m_Second;
                }
            }
        }

        /// <summary>
        /// Registers 21 pairs, each listed with the earlier camp first in the order Player, Enemy,
        /// Neutral, Player2, Enemy2, Neutral2. GetRelation's swap finds them only if that order
        /// matches the enum's numeric order. Adding the same pair twice would throw.
        /// </summary>
        static AIUtility()
        {
            s_CampPairToRelation.Add(new CampPair(CampType.Player, CampType.Player), RelationType.Friendly);//玩家以玩家之间是朋友关系
            s_CampPairToRelation.Add(new CampPair(CampType.Player, CampType.Enemy), RelationType.Hostile);
            s_CampPairToRelation.Add(new CampPair(CampType.Player, CampType.Neutral), RelationType.Neutral);
            s_CampPairToRelation.Add(new CampPair(CampType.Player, CampType.Player2), RelationType.Hostile);
            s_CampPairToRelation.Add(new CampPair(CampType.Player, CampType.Enemy2), RelationType.Hostile);
            s_CampPairToRelation.Add(new CampPair(CampType.Player, CampType.Neutral2), RelationType.Neutral);

            s_CampPairToRelation.Add(new CampPair(CampType.Enemy, CampType.Enemy), RelationType.Friendly);
            s_CampPairToRelation.Add(new CampPair(CampType.Enemy, CampType.Neutral), RelationType.Neutral);
            s_CampPairToRelation.Add(new CampPair(CampType.Enemy, CampType.Player2), RelationType.Hostile);
            s_CampPairToRelation.Add(new CampPair(CampType.Enemy, CampType.Enemy2), RelationType.Hostile);
            s_CampPairToRelation.Add(new CampPair(CampType.Enemy, CampType.Neutral2), RelationType.Neutral);

            s_CampPairToRelation.Add(new CampPair(CampType.Neutral, CampType.Neutral), RelationType.Neutral);
            s_CampPairToRelation.Add(new CampPair(CampType.Neutral, CampType.Player2), RelationType.Neutral);
            s_CampPairToRelation.Add(new CampPair(CampType.Neutral, CampType.Enemy2), RelationType.Neutral);
            s_CampPairToRelation.Add(new CampPair(CampType.Neutral, CampType.Neutral2), RelationType.Hostile);

            s_CampPairToRelation.Add(new CampPair(CampType.Player2, CampType.Player2), RelationType.Friendly);
            s_CampPairToRelation.Add(new CampPair(CampType.Player2, CampType.Enemy2), RelationType.Hostile);
            s_CampPairToRelation.Add(new CampPair(CampType.Player2, CampType.Neutral2), RelationType.Neutral);

            s_CampPairToRelation.Add(new CampPair(CampType.Enemy2, CampType.Enemy2), RelationType.Friendly);
            s_CampPairToRelation.Add(new CampPair(CampType.Enemy2, CampType.Neutral2), RelationType.Neutral);

            s_CampPairToRelation.Add(new CampPair(CampType.Neutral2, CampType.Neutral2), RelationType.Neutral);
        }

        public static RelationType GetRelation(CampType first, CampType second)
        {
            // Example: if Enemy sorts after Player, (Enemy, Player) becomes (Player, Enemy), so
            // one table entry serves both orders.
            if (first > second)//如果 First > second逆序，就调转下位置，便于判断
            {
                CampType temp = first;
                first = second;
                second = temp;
            }
            RelationType relationType;
            if (s_CampPairToRelation.TryGetValue(new CampPair(first, second), out relationType))
            {
                return relationType;//等于这个敌对关系
            }
            else
            {
                // Any pair missing from the table logs a warning and reports Unknown rather than
                // throwing.
                Log.Warning("Unknown relation between '{0}' and '{1}'.", first.ToString(), second.ToString());
                return RelationType.Unknown;
            }
        }
        //得到阵营对象
        public static CampType[] GetCamps(CampType camp, RelationType relation)//当前阵营
        {
            //的到键值对，阵营敌对对象
            KeyValuePair<CampType, RelationType> key = new KeyValuePair<CampType, RelationType>(camp, relation);
            // A cache hit returns the stored array without rescanning the enum.
            CampType[] camps = null;
            if (s_CampAndRelationToCamps.TryGetValue(key, out camps))
            {
                return camps;
            }
            List<CampType> resultList = new List<CampType>();
            // Every CampType value is tested, including the camp itself. For example, Player with
            // Friendly yields Player, because Player–Player is Friendly.
            System.Array values = System.Enum.GetValues(typeof(CampType));
            for (int i = 0; i < values.Length; ++i)
            {
                CampType temp = (CampType)values.GetValue(i);
                //当前阵营，临时阵营，是否是敌对关系
                if (GetRelation(camp, temp) == relation)
                {
                    resultList.Add(temp);
                }
            }
            camps = resultList.ToArray();
            // The indexer is used here, so storing the same key twice overwrites instead of
            // throwing.
            s_CampAndRelationToCamps[key] = camps;
            return camps;
        }
        #endregion
    }
}
