// Stand-in for Unity's UnityEngine.Animator, AnimatorClipInfo and AnimationClip: keeps the state played and the parameters set; nothing animates.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
    }

    public struct AnimatorClipInfo
    {
        internal AnimationClip m_Clip;

        public AnimationClip clip { get { return m_Clip; } }
    }

    public sealed class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<string, int> ints = new Dictionary<string, int>();
        HashSet<string> triggers = new HashSet<string>();
        Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        string currentState;

        public float speed { get; set; } = 1f;

        /// <summary>
        /// Only names passed to SetBool, SetInteger or SetTrigger appear here, unlike Unity, which
        /// lists the parameters defined in the controller whether or not they were set.
        /// </summary>
        public AnimatorControllerParameter[] parameters
        {
            get
            {
                var names = new List<string>(bools.Keys);
                names.AddRange(ints.Keys);
                names.AddRange(triggers);
                return names.Distinct().Select(n => new AnimatorControllerParameter { name = n }).ToArray();
            }
        }

        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            if (string.IsNullOrEmpty(stateName)) return;
            int dot = stateName.LastIndexOf('.');
            currentState = dot >= 0 ? stateName.Substring(dot + 1) : stateName;
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            // For layer 0 this returns a clip named after the last state played, creating one if
            // needed, without checking that the state exists. Unity returns the clips that are
            // actually playing in the controller.
            if (currentState == null || layerIndex != 0) return new AnimatorClipInfo[0];
            if (!clips.TryGetValue(currentState, out AnimationClip clip))
            {
                clip = new AnimationClip { name = currentState };
                clips[currentState] = clip;
            }
            return new[] { new AnimatorClipInfo { m_Clip = clip } };
        }

        public void SetBool(string name, bool value) { bools[name] = value; }

        public void SetInteger(string name, int value) { ints[name] = value; }

        public void SetTrigger(string name) { triggers.Add(name); }

        internal override Component CloneComponent()
        {
            var copy = (Animator)base.CloneComponent();
            copy.bools = new Dictionary<string, bool>(bools);
            copy.ints = new Dictionary<string, int>(ints);
            copy.triggers = new HashSet<string>(triggers);
            copy.clips = new Dictionary<string, AnimationClip>();
            return copy;
        }
    }

    public class AnimatorControllerParameter
    {
        public string name { get; set; }
    }
}
