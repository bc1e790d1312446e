/*
 * Base for the game's entity logic. It adds a hide that can be repeated harmlessly and an implicit
 * conversion from a framework entity to its logic.
 */
using UnityGameFramework.Runtime;

namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 游戏实体基类
    /// </summary>
    public abstract class Entity : EntityLogic
    {
        /// <summary>
        /// 隐藏实体；已隐藏或正在隐藏时什么也不做，所以同一事件里可以多次调用
        /// </summary>
        public void HideEntitySafe()
        {
            // HasEntity keeps HideEntity from being called for an id the entity component no
            // longer holds.
            if (GameEntry.Entity.HasEntity(Id))
            {
                GameEntry.Entity.HideEntity(Id);
            }
        }

        /// <summary>
        /// 实体组件取到的实体即其逻辑
        /// </summary>
        public static implicit operator Entity(UnityGameFramework.Runtime.Entity entity)
        {
            // A null or destroyed entity gives null. Logic that is not this Entity type makes the
            // cast throw.
            return entity ? (Entity)entity.Logic : null;
        }
    }
}
