namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 界面编号，名字即界面资源名
    /// </summary>
    public enum UIFormId
    {
        MenuForm,
        TipsForm,
        TipsSmallForm,
        LevelForm,
        BattleForm,
    }
}
