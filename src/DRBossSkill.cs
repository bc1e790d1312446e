namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 技能特效表
    /// </summary>
    public class DRBossSkill : DataRowBase
    {
    }
}
