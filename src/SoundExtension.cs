using UnityGameFramework.Runtime;

namespace ThreeKingdomsZhaoyun
{
    public static class SoundExtension
    {
        private static readonly string[] s_SoundGroups = { "Music", "Sound", "UISound" };
        private static int? s_MusicSerialId;

        public static void PlayMusic(this SoundComponent soundComponent, int musicId)
        {
            soundComponent.StopMusic();
            s_MusicSerialId = soundComponent.PlaySound("Music/" + (MusicId)musicId, "Music");
        }

        public static void StopMusic(this SoundComponent soundComponent)
        {
            if (s_MusicSerialId.HasValue)
            {
                soundComponent.StopSound(s_MusicSerialId.Value);
                s_MusicSerialId = null;
            }
        }

        public static void PlaySoundMp3(this SoundComponent soundComponent, SoundType soundType, object userData)
        {
            soundComponent.PlaySound("Sound/" + soundType + ".mp3", "Sound");
        }

        public static void PlaySoundMp3(this SoundComponent soundComponent, int soundId)
        {
            soundComponent.PlaySound("Sound/" + soundId + ".mp3", "Sound");
        }

        public static void PlaySoundWav(this SoundComponent soundComponent, int soundId)
        {
            soundComponent.PlaySound("Sound/" + soundId + ".wav", "Sound");
        }

        public static void PlayUISound(this SoundComponent soundComponent, UISoundId uiSoundId)
        {
            soundComponent.PlaySound("UISound/" + uiSoundId, "UISound");
        }

        /// <summary>
        /// 所有声音组静音或取消静音
        /// </summary>
        public static void SetVolumeAll(this SoundComponent soundComponent, bool mute)
        {
            foreach (string soundGroup in s_SoundGroups)
            {
                soundComponent.SetMute(soundGroup, mute);
            }
        }
    }
}
