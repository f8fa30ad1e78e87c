// Stand-in for UnityEngine's legacy Animation and particle emitters. Nothing moves on screen; a clip
// played or a burst of particles goes to the trace.
namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class Animation : Behaviour
    {
        public WrapMode wrapMode;

        public bool Play(string animation)
        {
            Trace.Write($"animation {name} plays {animation}");
            return true;
        }
    }

    public class ParticleEmitter : Component
    {
        public void Emit() => Trace.Write($"particles {name} emit");
    }
}
