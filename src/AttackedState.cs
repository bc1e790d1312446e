/*
 * Empty player FSM state that Player.InitFsm registers.
 */
using GameFramework.Fsm;

namespace ThreeKingdomsZhaoyun
{
    public class AttackedState : FsmState<Player>
    {
        
    }
}
