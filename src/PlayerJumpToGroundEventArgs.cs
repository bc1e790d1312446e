/*
 * Pooled event that tells listeners whether the player is in the jump state. The sender acquires
 * it from the pool and sets the flag with Fill.
 */
using GameFramework;
using GameFramework.Event;

namespace ThreeKingdomsZhaoyun
{
    public class PlayerJumpToGroundEventArgs : GameEventArgs
    {
        /// <summary>
        /// 事件编号。
        /// </summary>
        public static readonly int EventId = typeof(PlayerJumpToGroundEventArgs).GetHashCode();

        /// <summary>
        /// Resets IsJump to false, so a pooled instance fired without Fill reports not jumping.
        /// </summary>
        public override void Clear()
        {
            IsJump = false;
        }

        public override int Id
        {
            get { return EventId; }
        }

        /// <summary>
        /// 是否在跳跃状态
        /// </summary>
        public bool IsJump { get; private set; }

        public void Fill(bool isJump)
        {
            IsJump = isJump;
        }
    }
}
