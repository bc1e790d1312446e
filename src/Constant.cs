/*
 * Unity layer numbers, one per kind of object. The host puts the ground on BuildingLayer and the
 * water pool on WaterPoolrLayer. Bullet hides itself on touching BuildingLayer.
 */
namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 常量
    /// </summary>
    public static class Constant
    {
        /// <summary>
        /// 层，各层编号互不相同
        /// </summary>
        public static class Layer
        {
            public const int BuildingLayer = 8;
            public const int MonsterLayer = 9;
            public const int FreeManLayer = 10;
            public const int MapLayer = 11;
            public const int WaterPoolrLayer = 12;
            public const int GlobalProjectorLayer = 13;
        }
    }
}
