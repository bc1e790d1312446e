namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 关系类型
    /// </summary>
    public enum RelationType
    {
        Unknown = 0,
        Friendly,
        Neutral,
        Hostile,
    }
}
