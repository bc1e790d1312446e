/*
 * Ground monster setup. On init it sets up MonsterAnimation. On every show it calls SetSpeed after
 * the base show, so the speed is set again each time the entity is shown.
 */
namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 地面怪物：寻路巡逻、追击并近战攻击
    /// </summary>
    public class GroundMonster : MonsterBase
    {
        protected override void OnInit(object userData)
        {
            base.OnInit(userData);
            InitAnimatorInfo<MonsterAnimation>();
        }

        protected override void OnShow(object userData)
        {
            base.OnShow(userData);
            SetSpeed();
        }
    }
}
