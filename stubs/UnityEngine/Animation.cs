// Stand-in for Unity's Animator, AudioSource and Handheld. No animation clips or sound exist:
// the Animator keeps the state last played, the AudioSource prints what it plays, and
// vibrating prints one line.
using System;
using System.Globalization;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;

        /// <summary>Name of the state last played ("" before any; "#hash" when played by a hash
        /// other than 0, which names no state we know).</summary>
        public string CurrentState { get; private set; } = "";
        public int CurrentLayer { get; private set; } = -1;
        /// <summary>Normalized start time of the last Play (negative infinity: not given).</summary>
        public float CurrentNormalizedTime { get; private set; } = float.NegativeInfinity;
        /// <summary>How many times Play was called, so a restart of the same state shows.</summary>
        public int PlayCount { get; private set; }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            Record(stateName ?? "", layer, normalizedTime);
        }

        /// <summary>Hash 0 restarts the state already playing.</summary>
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            Record(stateNameHash == 0 ? CurrentState : "#" + stateNameHash, layer, normalizedTime);
        }

        private void Record(string state, int layer, float normalizedTime)
        {
            CurrentState = state;
            CurrentLayer = layer;
            CurrentNormalizedTime = normalizedTime;
            PlayCount++;
        }
    }

    public class AudioSource : Behaviour
    {
        private bool _playing;
        private float _endTime, _oneShotEndTime = float.NegativeInfinity;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }

        /// <summary>True while the clip played by Play loops or has not reached its length in
        /// game time, or while a one-shot has not; a placeholder clip of length 0 ends at once.</summary>
        public bool isPlaying
        {
            get
            {
                return (_playing && (loop || Time.time < _endTime)) || Time.time < _oneShotEndTime;
            }
        }

        public void Play()
        {
            if (clip == null) return;
            _playing = true;
            _endTime = Time.time + clip.length;
            Report(clip, volume);
        }

        /// <summary>Plays a clip over whatever is playing, at volumeScale times this source's volume.</summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip == null) return;
            _oneShotEndTime = Math.Max(_oneShotEndTime, Time.time + clip.length);
            Report(clip, volume * volumeScale);
        }

        public void Stop()
        {
            _playing = false;
            _oneShotEndTime = float.NegativeInfinity;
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
