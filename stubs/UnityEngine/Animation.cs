// Stand-in for Unity's Animator, AudioSource and Handheld. No animation clips or sound exist:
// the Animator keeps the state last played, the AudioSource prints what it plays, and
// vibrating prints one line.
using System.Globalization;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;

        /// <summary>Name of the state last played ("" before any; "#hash" when played by a hash
        /// other than 0, which names no state we know).</summary>
        public string CurrentState { get; private set; } = "";

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            CurrentState = stateName ?? "";
        }

        /// <summary>Hash 0 restarts the state already playing.</summary>
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (stateNameHash != 0) CurrentState = "#" + stateNameHash;
        }
    }

    public class AudioSource : Behaviour
    {
        private bool _playing;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }

        /// <summary>True while the clip played by Play loops; clips have no samples, so any
        /// other sound ends at once.</summary>
        public bool isPlaying
        {
            get { return _playing && loop; }
        }

        public void Play()
        {
            if (clip == null) return;
            _playing = true;
            Report(clip, volume);
        }

        /// <summary>Plays a clip over whatever is playing, at volumeScale times this source's volume.</summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip == null) return;
            Report(clip, volume * volumeScale);
        }

        public void Stop()
        {
            _playing = false;
        }

        private static void Report(AudioClip played, float playedVolume)
        {
            Debug.Log("[sound] " + played.name + " " + playedVolume.ToString(CultureInfo.InvariantCulture));
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Debug.Log("[vibrate]");
        }
    }
}
