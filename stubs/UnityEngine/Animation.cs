// Stand-in for UnityEngine's legacy Animation and particle emitters. Nothing moves on screen; a clip
// played or a burst of particles goes to the trace.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationClip : Object
    {
        public float length { get; internal set; } = 1f;
    }

    public class AnimationState
    {
        public float speed = 1f;
        public AnimationClip clip { get; internal set; }
        public float length => clip.length;
    }

    // A clip that no art supplies lasts 1 s; a looping one plays until stopped.
    public class Animation : Behaviour
    {
        public WrapMode wrapMode;
        public AnimationClip clip;
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;
        double started;

        public AnimationState this[string clip] =>
            states.TryGetValue(clip, out AnimationState s) ? s : states[clip] = new AnimationState { clip = new AnimationClip { name = clip } };

        // A clip that is already playing goes on without being rewound, as in Unity.
        public bool Play(string animation)
        {
            if (IsPlaying(animation)) return true;
            playing = animation;
            started = Host.time;
            Trace.Write($"animation {name} plays {animation}");
            return true;
        }

        // Blending is not drawn: a cross-fade plays the clip.
        public void CrossFade(string animation) => Play(animation);

        public bool IsPlaying(string animation) =>
            playing == animation && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || Host.time - started < this[animation].clip.length / Mathf.Max(this[animation].speed, 1e-3f));

        public bool isPlaying => playing != null && IsPlaying(playing);

        public void Stop() => playing = null;

        public void Stop(string animation)
        {
            if (playing == animation) playing = null;
        }
    }

    public class ParticleSystem : Component
    {
        public void Play() => Trace.Write($"particles {name} play");
    }

    // The parameters an animator controller would read; the animation itself is not played.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
        public float minEmission, maxEmission;
        public Vector3 worldVelocity;

        public void Emit() => Trace.Write($"particles {name} emit");
    }
}
