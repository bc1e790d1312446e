/*
 * Camps that AIUtility.GetRelation compares. Unknown is 0, the default of an unset field.
 */
namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 阵营类型
    /// </summary>
    public enum CampType
    {
        Unknown = 0,
        Player,
        Enemy,
        Neutral,
        Player2,
        Enemy2,
        Neutral2,
    }
}
