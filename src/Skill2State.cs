/*
 * Empty player FSM state that Player.InitFsm registers.
 */
using GameFramework.Fsm;
using GameFramework;

namespace ThreeKingdomsZhaoyun
{
    public class Skill2State : FsmState<Player>
    {
        
    }
}
