// Stand-in for UnityGameFramework.Runtime.SoundComponent: sound groups and serial ids; plays nothing.
using System.Collections.Generic;
using GameFramework.Sound;

namespace UnityGameFramework.Runtime
{
    public sealed class SoundComponent : GameFrameworkComponent
    {
        private readonly Dictionary<string, bool> m_GroupMute = new Dictionary<string, bool>();
        private readonly Dictionary<int, string> m_Playing = new Dictionary<int, string>();
        private int m_Serial;

        public void AddSoundGroup(string soundGroupName)
        {
            // A repeated name only clears its mute here; the framework refuses a duplicate group.
            m_GroupMute[soundGroupName] = false;
        }

        public bool IsMuted(string soundGroupName)
        {
            bool mute;
            return m_GroupMute.TryGetValue(soundGroupName, out mute) && mute;
        }

        /// <summary>Asset names of the looping sounds playing now (read by the player's show).</summary>
        public IEnumerable<string> PlayingSounds
        {
            get { return m_Playing.Values; }
        }

        public void Mute(string soundGroupName, bool mute)
        {
            if (!m_GroupMute.ContainsKey(soundGroupName))
            {
                Log.Warning("Sound group '{0}' is not exist.", soundGroupName);
                return;
            }
            m_GroupMute[soundGroupName] = mute;
        }

        /// <summary>Returns the sound's serial id; a looping sound stays playing until stopped.</summary>
        public int PlaySound(string soundAssetName, string soundGroupName, PlaySoundParams playSoundParams)
        {
            int serialId = ++m_Serial;
            if (!m_GroupMute.ContainsKey(soundGroupName))
            {
                // Only a warning here; the framework reports a missing group as a play failure.
                Log.Warning("Sound group '{0}' is not exist.", soundGroupName);
            }
            else if (playSoundParams != null && playSoundParams.Loop)
            {
                m_Playing.Add(serialId, soundAssetName);
            }
            return serialId;
        }

        public bool StopSound(int serialId)
        {
            return m_Playing.Remove(serialId);
        }
    }
}
