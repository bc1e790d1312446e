/*
 * Event with no payload that asks the small tips form to close. NativeMsgReceiver fires it after a
 * revive reward.
 */
using GameFramework;
using GameFramework.Event;

namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 关闭小提示界面事件
    /// </summary>
    public class EventCloseTipsSmallFormArgs : GameEventArgs
    {
        /// <summary>
        /// 事件编号。
        /// </summary>
        public static readonly int EventId = typeof(EventCloseTipsSmallFormArgs).GetHashCode();

        /// <summary>
        /// Nothing to reset, since the event carries no data.
        /// </summary>
        public override void Clear()
        {
        }

        public override int Id
        {
            get { return EventId; }
        }
    }
}
