// Stands in for Unity's AudioSource and AudioClip (state only, nothing is heard).
namespace UnityEngine
{
    /// <summary>Made with new AudioClip { name = ... }; only its name is kept.</summary>
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = clip != null;
        public void Pause() => isPlaying = false;
        public void Stop() => isPlaying = false;
        /// <summary>Plays the clip once over whatever plays (nothing is heard; isPlaying tells it was played).</summary>
        public void PlayOneShot(AudioClip oneShot) => isPlaying |= oneShot != null;
    }
}
