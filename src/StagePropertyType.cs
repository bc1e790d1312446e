namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 道具类型
    /// </summary>
    public enum StagePropertyType
    {
        None = 0,

        /// <summary>
        /// 无视防御
        /// </summary>
        IgnoreDefense,

        /// <summary>
        /// 怪物减速
        /// </summary>
        SlowDown,
    }
}
