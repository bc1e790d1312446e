/*
 * Carries no data. An air drop event is identified only by its Id, which is the runtime hash of
 * its type, and Clear has nothing to reset.
 */
using GameFramework;
using GameFramework.Event;

namespace ThreeKingdomsZhaoyun
{
    public class AirDropEventArgs : GameEventArgs
    {
        /// <summary> 
        /// 事件编号。
        /// </summary>
        public static readonly int EventId = typeof(AirDropEventArgs).GetHashCode();

        /// <summary>
        /// 事件编号。
        /// </summary>
        public override int Id
        {
            get { return EventId; }
        }

        public override void Clear()
        {
        }
    }
}
