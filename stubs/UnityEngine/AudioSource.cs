// Stands in for the Unity engine: AudioSource; there is no speaker, so it prints what it plays.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1;

        public void Play()
        {
            DeviceLog.Write("sound: play " + clip.name + (loop ? " (loop)" : ""));
        }

        public void Stop()
        {
            DeviceLog.Write("sound: stop " + clip?.name);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            DeviceLog.Write("sound: " + clip.name);
        }
    }
}
