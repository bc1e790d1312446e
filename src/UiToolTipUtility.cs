/*
 * Fires ShowTooltipEventArgs, taken from the reference pool, carrying either a given string or a
 * "killed/total" count. The total comes from CurrentLevelEnemyCount, which other code sets for
 * each level.
 */
using GameFramework;
using GameFramework.Event;
using UnityEngine;

namespace ThreeKingdomsZhaoyun
{
    public static class UiToolTipUtility
    {
        public static int CurrentLevelEnemyCount { get; set; }
        //显示ToolTip字符串文本条
        public static void ShowTooltip(object sender, string tooltipString, float showTime = 5f)
        {
            // Null or empty text fires no event.
            if (string.IsNullOrEmpty(tooltipString))
            {
                return;
            }
            var ne = ReferencePool.Acquire<ShowTooltipEventArgs>();
            ne.Fill(tooltipString, showTime);
            GameEntry.Event.Fire(sender, ne);//界面显示的时间
        }

        //敌人杀完提示
        public static void ShowTooltip(object sender, int killedEnemyCount, float showTime = 5f)
        {
            var ne = ReferencePool.Acquire<ShowTooltipEventArgs>();
            // Example: 3 killed with CurrentLevelEnemyCount 10 shows "3/10".
            ne.Fill(killedEnemyCount + "/" + CurrentLevelEnemyCount, showTime);
            GameEntry.Event.Fire(sender, ne);//界面显示的时间
        }
    }
}
