namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 道具数据
    /// </summary>
    public class StagePropertyData : EntityData
    {
        public StagePropertyData(int entityId, int typeId) : base(entityId, typeId)
        {
        }

        /// <summary>
        /// 浮动和旋转的速度
        /// </summary>
        public float MoveSpeed { get; set; }

        /// <summary>
        /// 拾取时显示的技能特效，BossSkill 表的编号
        /// </summary>
        public int EffectId { get; set; }

        public StagePropertyType StagePropertyType { get; set; }
    }
}
