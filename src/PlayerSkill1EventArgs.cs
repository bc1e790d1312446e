using GameFramework;
using GameFramework.Event;

namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 角色技能1事件
    /// </summary>
    public class PlayerSkill1EventArgs : GameEventArgs
    {
        /// <summary>
        /// 事件编号。
        /// </summary>
        public static readonly int EventId = typeof(PlayerSkill1EventArgs).GetHashCode();

        public override void Clear()
        {
        }

        public override int Id
        {
            get { return EventId; }
        }
    }
}
