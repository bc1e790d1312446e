namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 界面音效编号
    /// </summary>
    public enum UISoundId
    {
        Button = 1,
    }
}
