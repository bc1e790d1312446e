/*
 * Lets player attacks reach objects that are not targetable entities, such as FreeMan.
 */
using UnityEngine;

namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 不是可作为目标的实体，但能被玩家攻击到的物体
    /// </summary>
    public interface ICanAttackedObject
    {
        void OnAttacked(Transform attacker);
    }
}
