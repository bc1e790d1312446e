/*
 * Event with no payload. When it arrives, Player hides itself through HideEntitySafe.
 */
using GameFramework.Event;

namespace ThreeKingdomsZhaoyun
{
    public class ReturnToMenuEventArgs : GameEventArgs
    {
        /// <summary>
        /// 事件编号
        /// </summary>
        public static readonly int EventId = typeof(ReturnToMenuEventArgs).GetHashCode();

        public override void Clear()
        {
            
        }

        public override int Id => EventId;
    }
}
