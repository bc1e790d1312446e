/*
 * Player FSM state that logs its entry and fires the owner's Death animator trigger.
 */
using GameFramework;
using GameFramework.Fsm;

namespace ThreeKingdomsZhaoyun
{
    public class DeathState : FsmState<Player>
    {
        protected override void OnEnter(IFsm<Player> fsm)
        {
            base.OnEnter(fsm);
            Log.Info("进入【Death】状态");
            // Goes through InternalSetTrigger, so the owner's PlayerAnimator must already be set.
            fsm.Owner.InternalSetTrigger("Death");
        }
    }
}
