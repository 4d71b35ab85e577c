// Stands in for Unity's AudioSource: keeps its settings; Play/Stop are silent and isPlaying stays false.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public bool isPlaying { get { return false; } }
        public float time { get; set; }

        public void Play() { }
        public void Stop() { }
    }
}
