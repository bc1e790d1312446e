/*
 * Drives a flying monster with no pathfinding. Each patrol step measures the distance to the
 * player and compares it with MonsterData's ranges. Inside attack range it turns to the player and
 * tries to attack. Inside view range it slides toward the player at its own height. Farther away
 * it stays still. On init it sets up MonsterAnimation.
 */
using UnityEngine;

namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 飞行器：没有寻路，在空中飞向玩家，进入攻击距离后从各武器点开火
    /// </summary>
    public class AircraftMonster : MonsterBase
    {
        protected override bool IsAircraft
        {
            get
            {
                return true;
            }
        }

        protected override void OnInit(object userData)
        {
            base.OnInit(userData);
            InitAnimatorInfo<MonsterAnimation>();
        }

        protected override void Patrol()
        {
            if (IsDead || PlayerTransform == null)
            {
                return;
            }

            float distance = Vector3.Distance(CachedTransform.position, PlayerTransform.position);
            // Attack range is checked first, so a player inside both ranges is attacked. At
            // exactly AttackDistance the aircraft moves instead.
            if (distance < MonsterData.AttackDistance)
            {
                CachedTransform.LookAt(PlayerTransform.position);
                TryAttack();
            }
            else if (distance < MonsterData.ViewableRange)
            {
                // 保持飞行高度
                Vector3 target = new Vector3(PlayerTransform.position.x, CachedTransform.position.y, PlayerTransform.position.z);
                // MoveTowards stops on the target rather than overshooting. The step is the
                // converted speed times Time.deltaTime, so it shrinks when the time scale is
                // lowered.
                CachedTransform.position = Vector3.MoveTowards(CachedTransform.position, target,
                    AIUtility.CalculateMoveSpeed(MonsterData.MoveSpeed) * Time.deltaTime);
            }
        }
    }
}
