// Replacement for UnityGameFramework's sound component: plays nothing aloud; it keeps what plays
// by serial id, asset and group, mutes per group, and traces each play and stop.
using System.Collections.Generic;
using UnityEngine;

namespace UnityGameFramework.Runtime
{
    public sealed class SoundComponent : MonoBehaviour
    {
        private readonly Dictionary<int, string> m_Playing = new Dictionary<int, string>();
        private readonly HashSet<string> m_MutedGroups = new HashSet<string>();
        private int m_SerialId;

        public int PlaySound(string soundAssetName, string soundGroupName)
        {
            m_Playing[++m_SerialId] = soundAssetName;
            Engine.Trace("sound play " + soundAssetName + " [" + soundGroupName + (GetMute(soundGroupName) ? ", muted]" : "]"));
            return m_SerialId;
        }

        public void StopSound(int serialId)
        {
            if (m_Playing.Remove(serialId, out string soundAssetName))
            {
                Engine.Trace("sound stop " + soundAssetName);
            }
        }

        /// <summary>
        /// A sound counts as playing until StopSound removes its serial id, because no clip plays
        /// here; in real playback a sound ends with its clip.
        /// </summary>
        public bool IsPlaying(string soundAssetName) => m_Playing.ContainsValue(soundAssetName);

        public bool GetMute(string soundGroupName) => m_MutedGroups.Contains(soundGroupName);

        public void SetMute(string soundGroupName, bool mute)
        {
            if (mute ? m_MutedGroups.Add(soundGroupName) : m_MutedGroups.Remove(soundGroupName))
            {
                Engine.Trace("sound group " + soundGroupName + (mute ? " muted" : " unmuted"));
            }
        }
    }
}
