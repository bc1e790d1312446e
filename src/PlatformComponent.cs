/*
 * Reports the current channel from the Setting.AppPlatform config value and keeps a flag for
 * whether reviving is allowed.
 */
using UnityEngine;
using UnityGameFramework.Runtime;

namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 平台组件：当前渠道和本局是否还能复活
    /// </summary>
    public class PlatformComponent : MonoBehaviour
    {
        /// <summary>
        /// 当前平台，来自配置 Setting.AppPlatform
        /// </summary>
        public GamePlatform CurrentPlatformType
        {
            get
            {
                // Read from the data node on every access. A config value of 2 gives Vivo; a
                // number with no member stays as that number.
                return EnumUtility.IntConvertToEnum<GamePlatform>(GameEntry.DataNode.GetData<VarInt>("Setting.AppPlatform"));
            }
        }

        /// <summary>
        /// False until SetReLifeState is called.
        /// </summary>
        public bool IsAllowReLife { get; private set; }

        public void SetReLifeState(bool isAllowReLife)
        {
            IsAllowReLife = isAllowReLife;
        }
    }
}
