/*
 * Concrete enemy data for ground monsters and aircraft, adding nothing to AbsMonsterData.
 */
namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 地面怪物和飞行器的数据
    /// </summary>
    public class MonsterData : AbsMonsterData
    {
        public MonsterData(int entityId, int typeId) : base(entityId, typeId)
        {
        }
    }
}
