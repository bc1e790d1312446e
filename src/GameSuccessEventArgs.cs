/*
 * Success event with no payload. Player handles it both by moving to (0, 1, 0) and by hiding
 * itself.
 */
using GameFramework;
using GameFramework.Event;

namespace ThreeKingdomsZhaoyun
{
    public class GameSuccessEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(GameSuccessEventArgs).GetHashCode();

        public override void Clear()
        {
        }

        public override int Id
        {
            get { return EventId; }
        }
    }
}
