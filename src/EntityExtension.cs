/*
 * Shortcuts on the entity component for showing entities from their data. Bullets get Bullet logic
 * and the asset "Bullet". Hit and skill effects get NormalEntityLogic and the asset name from
 * their data.
 */
using UnityGameFramework.Runtime;

namespace ThreeKingdomsZhaoyun
{
    public static class EntityExtension
    {
        public static void ShowBullet(this EntityComponent entityComponent, BulletData data)
        {
            entityComponent.ShowEntity(data.Id, typeof(Bullet), "Bullet", data);
        }

        public static void ShowHitEffect(this EntityComponent entityComponent, EffectData data)
        {
            entityComponent.ShowEntity(data.Id, typeof(NormalEntityLogic), data.AssetName, data);
        }

        /// <summary>
        /// 技能特效显示在 Parent 之下
        /// </summary>
        public static void ShowBossSkill(this EntityComponent entityComponent, BossSkillData data)
        {
            entityComponent.ShowEntity(data.Id, typeof(NormalEntityLogic), data.AssetName, data);
            // GetEntity must find the entity right after ShowEntity. Reparenting with
            // worldPositionStays false keeps the local position set on show, so the data's
            // position ends up relative to Parent.
            entityComponent.GetEntity(data.Id).transform.SetParent(data.Parent, false);
        }
    }
}
