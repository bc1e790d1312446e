namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 角色音效类型，名字即音效资源名
    /// </summary>
    public enum SoundType
    {
        PlayerAttacked,
        PlayerDie,
    }
}
