/*
 * Holds a monster's tunable numbers (attack, defence, cooldown, reach, view and patrol distances,
 * speed) on top of the targetable data. The constructor always puts the monster in the Enemy camp.
 */
namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 怪物数据
    /// </summary>
    public abstract class AbsMonsterData : TargetableObjectData
    {
        protected AbsMonsterData(int entityId, int typeId) : base(entityId, typeId, CampType.Enemy)
        {
        }

        public string Name { get; set; }

        /// <summary>
        /// 头像
        /// </summary>
        public string HeadName { get; set; }

        /// <summary>
        /// 怪物种类，决定死亡音效
        /// </summary>
        public string Incubator { get; set; }

        public int AttackPower { get; set; }

        public int Defense { get; set; }

        public float AttackCd { get; set; }

        /// <summary>
        /// AircraftMonster attacks when the player is closer than this. Beyond it, the aircraft
        /// moves toward the player only while still inside ViewableRange.
        /// </summary>
        public float AttackDistance { get; set; }

        /// <summary>
        /// 视野范围
        /// </summary>
        public float ViewableRange { get; set; }

        /// <summary>
        /// 巡逻到达判定距离
        /// </summary>
        public float PatrolMinDeviation { get; set; }

        /// <summary>
        /// 巡逻范围
        /// </summary>
        public float ActiveRange { get; set; }

        /// <summary>
        /// AircraftMonster passes this through AIUtility.CalculateMoveSpeed and then scales it by
        /// frame time.
        /// </summary>
        public float MoveSpeed { get; set; }
    }
}
