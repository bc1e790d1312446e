/*
 * Event args holding one flag for whether the player is flying, set by Fill. Player's
 * SendFlyingToGroundEvent fills it and dispatches it at once.
 */
using GameFramework;
using GameFramework.Event;

namespace ThreeKingdomsZhaoyun
{
    public class PlayerFlyingToGroundEventArgs : GameEventArgs
    {
        /// <summary>
        /// 事件编号。
        /// </summary>
        public static readonly int EventId = typeof(PlayerFlyingToGroundEventArgs).GetHashCode();

        /// <summary>
        /// Unlike most args here, Clear sets the flag back to false when the instance returns to
        /// the pool.
        /// </summary>
        public override void Clear()
        {
            IsFly = false;
        }

        public override int Id
        {
            get { return EventId; }
        }

        /// <summary>
        /// 是否在飞行状态
        /// </summary>
        public bool IsFly { get; private set; }

        public void Fill( bool isFly)
        {
            IsFly = isFly;
        }
    }
}
