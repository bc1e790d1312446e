/*
 * Event args that describe a monster for display: its name, its HP as a fraction and as ready-made
 * text, and a head image name. Fill sets all four at once.
 */
using GameFramework.Event;

namespace ThreeKingdomsZhaoyun
{
    public class MonsterInfoChangeEventArgs : GameEventArgs
    {
        /// <summary> 
        /// 事件编号。
        /// </summary>
        public static readonly int EventId = typeof(MonsterInfoChangeEventArgs).GetHashCode();
        
        /// <summary>
        /// 怪物名字
        /// </summary>
        public string MonsterName;
        
        /// <summary>
        /// 血量百分比
        /// </summary>
        public float HpPercent;

        /// <summary>
        /// 血量字符串显示
        /// </summary>
        public string HpString;

        /// <summary>
        /// 头像
        /// </summary>
        public string HeadName;

        /// <summary>
        /// 事件编号。
        /// </summary>
        public override int Id
        {
            get { return EventId; }
        }

        /// <summary>
        /// Resets nothing, so a pooled instance keeps the previous monster's values until Fill runs
        /// again.
        /// </summary>
        public override void Clear()
        {
        }

        /// <summary>
        /// Stores the values as given, without validation. hpPercent is not clamped and the strings
        /// may be null.
        /// </summary>
        public void Fill(string monsterName,float hpPercent,string hpString,string headName)
        {
            this.MonsterName = monsterName;
            this.HpPercent = hpPercent;
            this.HpString = hpString;
            this.HeadName = headName;
        }
    }
}
