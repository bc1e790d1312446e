using GameFramework;
using GameFramework.Event;

namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 角色拾取减速道具事件
    /// </summary>
    public class PlayerSlowDownEventArgs : GameEventArgs
    {
        /// <summary>
        /// 事件编号。
        /// </summary>
        public static readonly int EventId = typeof(PlayerSlowDownEventArgs).GetHashCode();

        public override void Clear()
        {
        }

        public override int Id
        {
            get { return EventId; }
        }
    }
}
