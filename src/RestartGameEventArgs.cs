/*
 * Event args for restarting, with one flag for leaving the current procedure. Player hides itself
 * on receipt whatever the flag says.
 */
using GameFramework;
using GameFramework.Event;

namespace ThreeKingdomsZhaoyun
{
    public class RestartGameEventArgs : GameEventArgs
    {
        /// <summary>
        /// 事件编号
        /// </summary>
        public static readonly int EventId = typeof(RestartGameEventArgs).GetHashCode();
        
        /// <summary>
        /// 是否离开当前流程
        /// </summary>
        public bool IsLeaveCurrentProcedure;

        public override void Clear()
        {
            
        }

        public override int Id => EventId;
        
        /// <summary>
        /// Clear keeps the flag, so Fill must set it on every use.
        /// </summary>
        public void Fill(bool isLeaveCurrentProcedure)
        {
            this.IsLeaveCurrentProcedure = isLeaveCurrentProcedure;
        }
    }
}
