// Stand-in for Unity's Playables and Timeline (UnityEngine.Playables, UnityEngine.Timeline) as far
// as a timeline clip asset makes its playable: ScriptPlayable<T>.Create holds a copy of the
// template behaviour, which GetBehaviour reads back. No graph is evaluated.
using System;

namespace UnityEngine.Playables
{
    public class PlayableBehaviour
    {
        /// <summary>A field-by-field copy, as Unity copies a clip's template into its playable.</summary>
        internal PlayableBehaviour Copy()
        {
            return (PlayableBehaviour)MemberwiseClone();
        }
    }

    /// <summary>The graph a playable belongs to; nothing is evaluated here.</summary>
    public struct PlayableGraph
    {
    }

    public struct Playable
    {
        internal PlayableBehaviour Behaviour;
    }

    public struct ScriptPlayable<T> where T : PlayableBehaviour, new()
    {
        private T _behaviour;

        /// <summary>A playable holding a copy of <c>template</c> (a new T when it is null).</summary>
        public static ScriptPlayable<T> Create(PlayableGraph graph, T template)
        {
            return new ScriptPlayable<T> { _behaviour = template == null ? new T() : (T)template.Copy() };
        }

        public T GetBehaviour()
        {
            return _behaviour;
        }

        public static implicit operator Playable(ScriptPlayable<T> playable)
        {
            return new Playable { Behaviour = playable._behaviour };
        }

        /// <summary>Back from a Playable; the behaviour is null when it holds another type.</summary>
        public static explicit operator ScriptPlayable<T>(Playable playable)
        {
            return new ScriptPlayable<T> { _behaviour = playable.Behaviour as T };
        }
    }

    public abstract class PlayableAsset : ScriptableObject
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }
}

namespace UnityEngine.Timeline
{
    public enum ClipCaps { None = 0 }

    public interface ITimelineClipAsset
    {
        ClipCaps clipCaps { get; }
    }
}
