namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 特效表
    /// </summary>
    public class DREffect : DataRowBase
    {
    }
}
