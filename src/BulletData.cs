/*
 * Carries a bullet's camp and the monster that fired it. Bullet checks the camp against what it
 * hits and passes the monster on as the damage source.
 */
namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 子弹数据
    /// </summary>
    public class BulletData : EntityData
    {
        public BulletData(int entityId, int typeId) : base(entityId, typeId)
        {
        }

        public CampType Camp { get; set; }

        /// <summary>
        /// 发射子弹的怪物
        /// </summary>
        public MonsterBase Monster { get; set; }
    }
}
