/*
 * Event args with current HP, max HP and HP ratio. Player fills them from PlayerData on show,
 * after each hit and on revive.
 */
using GameFramework;
using GameFramework.Event;

namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 角色血量变更
    /// </summary>
    public class PlayerHpChangeEventArgs : GameEventArgs
    {
        /// <summary>
        /// 事件编号。
        /// </summary>
        public static readonly int EventId = typeof(PlayerHpChangeEventArgs).GetHashCode();

        public override void Clear()
        {
        }

        /// <summary>
        /// 事件编号。
        /// </summary>
        public override int Id
        {
            get { return EventId; }
        }
        
        /// <summary>
        /// 角色最大生命值
        /// </summary>
        public int MaxHp { get; private set; }
        
        /// <summary>
        /// 角色当前生命值
        /// </summary>
        public int CurrentHp { get; private set; }
        
        /// <summary>
        /// 生命值百分比
        /// </summary>
        public float HpPercent { get; private set; }
        
        /// <summary>
        /// Parameters come in the order current, max, ratio, although the properties declare max
        /// first. Callers pass PlayerData.HP, MaxHP and HPRatio in that order, and Clear resets
        /// nothing.
        /// </summary>
        public void Fill(int currentHp,int maxHp,float hpPercent)
        {
            CurrentHp = currentHp;
            MaxHp = maxHp;
            HpPercent = hpPercent;
        }
    }
}
