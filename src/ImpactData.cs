/*
 * Immutable snapshot of a target's camp, hit points, attack and defence. Bullet reads Camp to
 * decide hostility.
 */
namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 冲击数据：阵营、生命、攻击、防御
    /// </summary>
    public struct ImpactData
    {
        public ImpactData(CampType camp, int hp, int attack, int defense)
        {
            Camp = camp;
            HP = hp;
            Attack = attack;
            Defense = defense;
        }

        public CampType Camp { get; }

        public int HP { get; }

        public int Attack { get; }

        public int Defense { get; }
    }
}
