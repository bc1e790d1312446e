/*
 * Player data: attack, defence, movement speed and turning speed on top of the targetable data.
 * The constructor fixes the camp to Player.
 */
namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 玩家数据
    /// </summary>
    public class PlayerData : TargetableObjectData
    {
        public PlayerData(int entityId, int typeId) : base(entityId, typeId, CampType.Player)
        {
        }

        public int AttackPower { get; set; }

        public int Defense { get; set; }

        /// <summary>
        /// 移动速度，每秒
        /// </summary>
        public float MoveSpeed { get; set; }

        /// <summary>
        /// 转向速度，每秒角度
        /// </summary>
        public float RotateSpeed { get; set; }
    }
}
