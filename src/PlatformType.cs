namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 渠道平台，取值同 Setting.AppPlatform
    /// </summary>
    public enum PlatformType
    {
        None = 0,
        Oppo,
        Vivo,
        HuaWei,
    }
}
