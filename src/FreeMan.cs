/*
 * Marks an object the player can hit that is not a target. Each hit sends the attack-free-man
 * event through AIUtility with _reduceTime, which is 5 unless set in the inspector.
 */
using UnityEngine;

namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 自由人：在自由人层上，被玩家攻击时发送攻击自由人事件
    /// </summary>
    public class FreeMan : NormalEntityLogic, ICanAttackedObject
    {
        /// <summary>
        /// 减少的时间
        /// </summary>
        [SerializeField]
        private float _reduceTime = 5f;

        public void OnAttacked(Transform attacker)
        {
            AIUtility.SendAttackFreeManEvent(this, _reduceTime);
        }
    }
}
