using GameFramework;
using GameFramework.Event;

namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 角色技能2事件
    /// </summary>
    public class PlayerSkill2EventArgs : GameEventArgs
    {
        /// <summary>
        /// 事件编号。
        /// </summary>
        public static readonly int EventId = typeof(PlayerSkill2EventArgs).GetHashCode();

        public override void Clear()
        {
        }

        public override int Id
        {
            get { return EventId; }
        }
    }
}
