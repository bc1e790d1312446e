/*
 * Data for a hit-effect entity. The type id and asset name come from a DREffect row, and
 * ShowHitEffect loads the asset by that name.
 */
namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 特效数据
    /// </summary>
    public class EffectData : EntityData
    {
        public EffectData(int entityId, DREffect drEffect) : base(entityId, drEffect.Id)
        {
            AssetName = drEffect.AssetName;
        }

        public string AssetName { get; }
    }
}
