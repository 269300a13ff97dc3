// Stand-in for Unity's AudioSource and AudioType: nothing is heard; each clip that starts or stops
// is printed as one line ("[Audio] play NAME", "[Audio] play once NAME", "[Audio] stop NAME").
namespace UnityEngine
{
    public enum AudioType { UNKNOWN = 0, AIFF = 2, MPEG = 13, OGGVORBIS = 14, WAV = 20 }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public float volume = 1f;
        /// <summary>Clips are silent placeholders without a length: one plays until it is stopped.</summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
            Debug.Log("[Audio] play " + (clip == null ? "(no clip)" : clip.name));
        }

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale) =>
            Debug.Log("[Audio] play once " + (clip == null ? "(no clip)" : clip.name));

        public void Stop()
        {
            if (isPlaying) Debug.Log("[Audio] stop " + clip?.name);
            isPlaying = false;
        }
    }
}
