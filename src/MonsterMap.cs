/*
 * Keeps a minimap marker on its owner but caps the marker's horizontal distance from the player at
 * m_MaxDistance. The marker is placed in LateUpdate, after the owner has moved for the frame.
 */
using UnityEngine;

namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 小地图标记：跟随所属物体，离玩家太远时停在最大距离处
    /// </summary>
    public class MonsterMap : MonoBehaviour
    {
        private Vector3 m_LocalPosition;
        /// <summary>
        /// Zero until SetMaxDistance is called, which pins the marker onto the player's horizontal
        /// position.
        /// </summary>
        private float m_MaxDistance;

        private void Awake()
        {
            // The starting local position is the on-owner offset that Reset returns to.
            m_LocalPosition = transform.localPosition;
        }

        /// <summary>
        /// 回到所属物体上
        /// </summary>
        public void Reset()
        {
            transform.localPosition = m_LocalPosition;
        }

        public void SetMaxDistance(float maxDistance)
        {
            m_MaxDistance = maxDistance;
        }

        /// <summary>
        /// 在所属物体本帧移动之后再放置标记
        /// </summary>
        private void LateUpdate()
        {
            Reset();
            Vector3 offset = transform.position - BornPointUtility.PlayerPosition;
            offset.y = 0f;
            if (offset.magnitude > m_MaxDistance)
            {
                // Pulls the marker back along the offset by the excess. An offset of (30,0,40),
                // length 50, with a maximum of 20, moves it by (18,0,24), leaving (12,0,16) from
                // the player. Its height is not changed.
                transform.position -= offset - offset.normalized * m_MaxDistance;
            }
        }
    }
}
