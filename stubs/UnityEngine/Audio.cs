// Stand-in for UnityEngine's sound: AudioClip, AudioSource and AudioListener. Nothing is heard;
// each sound a player would hear goes to the trace with its clip and volume.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;

        public void Play() => Trace.Write($"sound {name} plays {Clip(clip)} at volume {volume:0.##}");

        public void Stop() => Trace.Write($"sound {name} stops");

        public void PlayOneShot(AudioClip clip) => Trace.Write($"sound {name} plays {Clip(clip)} once at volume {volume:0.##}");

        static string Clip(AudioClip clip) => clip ? clip.name : "no clip";
    }

    public class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }
}
