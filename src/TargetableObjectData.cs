namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 可作为目标的实体数据
    /// </summary>
    public abstract class TargetableObjectData : EntityData
    {
        protected TargetableObjectData(int entityId, int typeId, CampType camp) : base(entityId, typeId)
        {
            Camp = camp;
        }

        public CampType Camp { get; set; }

        /// <summary>
        /// 当前生命，不做截断
        /// </summary>
        public int HP { get; set; }

        public int MaxHP { get; set; }

        /// <summary>
        /// 生命百分比
        /// </summary>
        public float HPRatio
        {
            get
            {
                return MaxHP > 0 ? (float)HP / MaxHP : 0f;
            }
        }
    }
}
