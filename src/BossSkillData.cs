/*
 * Data for a skill-effect entity. The type id and asset name come from a DRBossSkill row and the
 * position is passed in. Parent is set by the caller before ShowBossSkill attaches the entity
 * under it.
 */
using UnityEngine;

namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 技能特效数据，显示在 Parent 之下
    /// </summary>
    public class BossSkillData : EntityData
    {
        public BossSkillData(int entityId, DRBossSkill drBossSkill, Vector3 position) : base(entityId, drBossSkill.Id)
        {
            AssetName = drBossSkill.AssetName;
            Position = position;
        }

        public string AssetName { get; }

        public Transform Parent { get; set; }
    }
}
