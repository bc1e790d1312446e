/*
 * Event args carrying tooltip text and how long the tooltip stays active.
 */
using GameFramework;
using GameFramework.Event;

namespace ThreeKingdomsZhaoyun
{
    public class ShowTooltipEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(ShowTooltipEventArgs).GetHashCode();

        /// <summary>
        /// 获取提示内容。
        /// </summary>
        public string Tooltip;

        public float ActiveTime;

        public override void Clear()
        {
        }

        public override int Id
        {
            get { return EventId; }
        }

        /// <summary>
        /// activeTime is 3 when omitted. Clear resets neither field, so Fill must be called on
        /// every pooled instance.
        /// </summary>
        public void Fill(string tooltip, float activeTime = 3f)
        {
            Tooltip = tooltip;
            ActiveTime = activeTime;
        }
    }
}
