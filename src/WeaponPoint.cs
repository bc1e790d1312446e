using UnityEngine;

namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 飞行器的武器点，子弹从这里发射
    /// </summary>
    public class WeaponPoint : MonoBehaviour
    {
    }
}
