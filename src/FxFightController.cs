/*
 * Replays the Spine animation named by Config.Animation2 once on track 0 on every enable. Awake
 * caches the SkeletonAnimation so OnEnable can use it.
 */
using static PrefabsPoolControl;
using Spine.Unity;
using UnityEngine;

public class FxFightController : MonoBehaviour
{
    SkeletonAnimation _skeletonAnimation;

    private void Awake()
    {
        _skeletonAnimation = GetComponent<SkeletonAnimation>();
    }

    private void OnEnable()
    {
        _skeletonAnimation.AnimationState.SetAnimation(0, Config.Animation2, false);
    }
}
