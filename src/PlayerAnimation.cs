/*
 * Animation-event handlers for the player, called on the hit frame. The normal attack goes through
 * Player.AttackedEnemy with its own reach and radius. The two skills go through
 * AIUtility.PlayerAttack with a wider reach and a knock-down or force-back force.
 */
using UnityEngine;

namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 玩家动画事件：攻击和技能动画到出手帧时调用
    /// </summary>
    public class PlayerAnimation : MonoBehaviour
    {
        /// <summary>
        /// Must be assigned before any animation event fires.
        /// </summary>
        public Player Player;
        [SerializeField]
        private float _attackDistance = 1f;
        [SerializeField]
        private float _attackRadius = 1.5f;
        /// <summary>
        /// Both skills share this distance and radius; only the force type and strength differ
        /// between them.
        /// </summary>
        [SerializeField]
        private float _skillDistance = 1.5f;
        [SerializeField]
        private float _skillRadius = 2.5f;
        [SerializeField]
        private float _knockDownForce = 5f;
        /// <summary>
        /// Passed to AIUtility as is, alongside knock down's 5. How each force is applied is
        /// decided there.
        /// </summary>
        [SerializeField]
        private float _forceBackForce = 500f;

        public void Attack()
        {
            Player.AttackedEnemy(_attackDistance, _attackRadius);
        }

        /// <summary>
        /// 技能1：击倒
        /// </summary>
        public void Skill1()
        {
            AIUtility.PlayerAttack(Player, _skillDistance, _skillRadius, DamageForceType.KnockDown, _knockDownForce);
        }

        /// <summary>
        /// 技能2：击退
        /// </summary>
        public void Skill2()
        {
            AIUtility.PlayerAttack(Player, _skillDistance, _skillRadius, DamageForceType.ForceBack, _forceBackForce);
        }
    }
}
