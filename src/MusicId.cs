namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 音乐编号
    /// </summary>
    public enum MusicId
    {
        Menu = 1,
    }
}
