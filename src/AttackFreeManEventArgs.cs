/*
 * Event args that carry one float, ReduceTimer, which is set through Fill before the event is
 * fired.
 */
using GameFramework;
using GameFramework.Event;

namespace ThreeKingdomsZhaoyun
{
    public class AttackFreeManEventArgs : GameEventArgs
    {
        /// <summary>
        /// 事件编号。
        /// </summary>
        public static readonly int EventId = typeof(AttackFreeManEventArgs).GetHashCode();

        public override void Clear()
        {
        }
        
        public override int Id
        {
            get { return EventId; }
        }

        /// <summary>
        /// 减少的时间
        /// </summary>
        public float ReduceTimer { get; private set; }

        /// <summary>
        /// Clear leaves ReduceTimer as it is, so a pooled instance keeps its last value until Fill
        /// is called again.
        /// </summary>
        public void Fill(float reduceTimer)
        {
            ReduceTimer = reduceTimer;
        }
    }
}
