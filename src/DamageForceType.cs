namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 伤害作用力的方式
    /// </summary>
    public enum DamageForceType
    {
        None = 0,

        /// <summary>
        /// 击退
        /// </summary>
        ForceBack,

        /// <summary>
        /// 击倒
        /// </summary>
        KnockDown,
    }
}
