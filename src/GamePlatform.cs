namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 当前游戏平台，取值同 Setting.AppPlatform
    /// </summary>
    public enum GamePlatform
    {
        None = 0,
        Oppo,
        Vivo,
        Hw,
    }
}
