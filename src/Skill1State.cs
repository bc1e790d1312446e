/*
 * Player FSM state that logs its entry and sets the owner's Skill1 animator trigger, the same
 * trigger that Player.OnPlayerSkill1 sets.
 */
using GameFramework;
using GameFramework.Fsm;

namespace ThreeKingdomsZhaoyun
{
    public class Skill1State : FsmState<Player>
    {
        protected override void OnEnter(IFsm<Player> fsm)
        {
            base.OnEnter(fsm);
            Log.Info("进入【Skill1State】状态");
            fsm.Owner.InternalSetTrigger("Skill1");
        }
    }
}
