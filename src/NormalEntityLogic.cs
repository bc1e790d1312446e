/*
 * On every show, places the entity at its data's position and rotation in local space, so both
 * values are relative to its parent.
 */
namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 普通实体逻辑：放到数据给出的位置和朝向
    /// </summary>
    public class NormalEntityLogic : Entity
    {
        protected override void OnShow(object userData)
        {
            base.OnShow(userData);
            // userData must be an EntityData or a subclass of it; anything else throws on this
            // cast.
            EntityData entityData = (EntityData)userData;
            CachedTransform.localPosition = entityData.Position;
            CachedTransform.localRotation = entityData.Rotation;
        }
    }
}
