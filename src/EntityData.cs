/*
 * Base data handed to an entity when it is shown. Both ids are fixed at construction;
 * NormalEntityLogic applies Position and Rotation as the local transform.
 */
using UnityEngine;

namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 实体数据
    /// </summary>
    public class EntityData
    {
        public EntityData(int entityId, int typeId)
        {
            Id = entityId;
            TypeId = typeId;
            // Identity here means a caller that sets only Position gets an unrotated entity.
            // Position itself defaults to zero.
            Rotation = Quaternion.identity;
        }

        /// <summary>
        /// 实体编号
        /// </summary>
        public int Id { get; }

        /// <summary>
        /// 实体类型编号
        /// </summary>
        public int TypeId { get; }

        public Vector3 Position { get; set; }

        public Quaternion Rotation { get; set; }
    }
}
