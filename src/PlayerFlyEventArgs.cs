/*
 * Event with no payload, identified only by its Id, which comes from the runtime hash of its type.
 */
using GameFramework;
using GameFramework.Event;

namespace ThreeKingdomsZhaoyun
{
    public class PlayerFlyEventArgs : GameEventArgs
    {
        /// <summary>
        /// 事件编号。
        /// </summary>
        public static readonly int EventId = typeof(PlayerFlyEventArgs).GetHashCode();

        public override void Clear()
        {
        }

        public override int Id
        {
            get { return EventId; }
        }
    }
}
