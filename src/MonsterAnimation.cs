/*
 * Animation-event handlers for monsters. The attack event makes the owning monster attack the
 * player, and the death event hides it when the death animation ends.
 */
namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 怪物动画事件
    /// </summary>
    public class MonsterAnimation : AbsMonsterAnimation
    {
        public override void AttackPlayer()
        {
            Monster.AttackPlayer();
        }

        /// <summary>
        /// 死亡动画播完后隐藏怪物
        /// </summary>
        public override void Death()
        {
            // HideEntitySafe lets a repeated death event do nothing.
            Monster.HideEntitySafe();
        }
    }
}
