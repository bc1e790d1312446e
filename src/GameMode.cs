namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 游戏模式
    /// </summary>
    public enum GameMode
    {
        /// <summary>
        /// 剧情模式
        /// </summary>
        Simple,

        /// <summary>
        /// 无尽模式
        /// </summary>
        Survival,
    }
}
