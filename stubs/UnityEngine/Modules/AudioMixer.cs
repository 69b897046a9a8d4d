// Stand-in for Unity's UnityEngine.Audio.AudioMixer and AudioMixerGroup: exposed parameters keep their values; groups are found by name.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        readonly List<AudioMixerGroup> groups = new List<AudioMixerGroup>();

        AudioMixer() { }

        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            if (groups.Count == 0) groups.Add(new AudioMixerGroup(this, "Master"));
            var found = groups.Where(g => subPath == null || g.name.Contains(subPath)).ToArray();
            if (found.Length > 0 || string.IsNullOrEmpty(subPath)) return found;
            // When no group matches, this stub makes a new group with that name and returns it,
            // whereas Unity returns an empty array.
            var group = new AudioMixerGroup(this, subPath);
            groups.Add(group);
            return new[] { group };
        }
    }

    public class AudioMixerGroup : Object
    {
        AudioMixerGroup() : this(null, "Master") { }

        internal AudioMixerGroup(AudioMixer mixer, string name)
        {
            audioMixer = mixer;
            this.name = name;
        }

        public AudioMixer audioMixer { get; private set; }
    }
}
