/// <summary>
/// Declares an attribute that takes a System.Type and keeps nothing from it. It also declares a
/// Timeline clip whose CreatePlayable builds a ScriptPlayable from a serialized template behaviour
/// that carries two flip flags.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : System.Attribute {
		public MonoPInvokeCallbackAttribute (System.Type type) { }
	}

    [System.Serializable]
    public class SpineSkeletonFlipBehaviour : UnityEngine.Playables.PlayableBehaviour {
        public bool flipX;
        public bool flipY;
    }

    [System.Serializable]
    public class SpineSkeletonFlipClip : UnityEngine.Playables.PlayableAsset, UnityEngine.Timeline.ITimelineClipAsset {
        /// <summary>
        /// Reporting ClipCaps.None means Timeline offers no blending, looping, speed or
        /// extrapolation options for this clip.
        /// </summary>
        public UnityEngine.Timeline.ClipCaps clipCaps { get { return UnityEngine.Timeline.ClipCaps.None; } }
        public SpineSkeletonFlipBehaviour template = new SpineSkeletonFlipBehaviour();

        public override UnityEngine.Playables.Playable CreatePlayable (UnityEngine.Playables.PlayableGraph graph, UnityEngine.GameObject owner) {
            return UnityEngine.Playables.ScriptPlayable<SpineSkeletonFlipBehaviour>.Create(graph, template);
        }
    }
