// Stand-in for UnityEngine's sound: AudioClip, AudioSource and AudioListener. Nothing is heard;
// each sound a player would hear goes to the trace with its clip and volume.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        // A clip that no art supplies lasts 1 s.
        public float length { get; internal set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        bool playing;
        double started;

        // A looping clip plays until stopped, another one for its length.
        public bool isPlaying => playing && (loop || !clip || Host.time - started < clip.length);

        public void Play()
        {
            playing = true;
            started = Host.time;
            Trace.Write($"sound {name} plays {Clip(clip)} at volume {volume:0.##}");
        }

        public void Stop()
        {
            playing = false;
            Trace.Write($"sound {name} stops");
        }

        public void PlayOneShot(AudioClip clip) => Trace.Write($"sound {name} plays {Clip(clip)} once at volume {volume:0.##}");

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) => Trace.Write($"sound plays {Clip(clip)} at {position} at volume {volume:0.##}");

        static string Clip(AudioClip clip) => clip ? clip.name : "no clip";
    }

    public class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }
}
