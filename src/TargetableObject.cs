using System.Collections;
using UnityEngine;

namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 可作为目标的实体类
    /// </summary>
    public abstract class TargetableObject : Entity
    {
        /// <summary>
        /// 击退的作用半径
        /// </summary>
        private const float ForceBackRadius = 10f;

        public bool IsDead
        {
            get
            {
                return GetImpactData().HP <= 0;
            }
        }

        public abstract ImpactData GetImpactData();

        public abstract void OnApplyDamage(Entity attacker, int damageHp, bool isPlayAnimation);

        /// <summary>
        /// 受到伤害：无作用力时播放受击动画，击退和击倒则由作用力表现
        /// </summary>
        public virtual void ApplyDamage(Entity attacker, int damageHp, DamageForceType forceType = DamageForceType.None, float force = 0f)
        {
            OnApplyDamage(attacker, damageHp, forceType == DamageForceType.None);
            if (forceType == DamageForceType.ForceBack)
            {
                ForceBack(force, attacker.CachedTransform.position, ForceBackRadius);
            }
            else if (forceType == DamageForceType.KnockDown)
            {
                StartCoroutine(KnockDownSequence(force));
            }
        }

        protected virtual void OnDead(Entity attacker)
        {
        }

        public virtual void ForceBack(float force, Vector3 center, float radius)
        {
        }

        public virtual IEnumerator KnockDownSequence(float force)
        {
            yield break;
        }
    }
}
