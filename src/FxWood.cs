/*
 * Clears track 0 and plays the Spine "Break" animation once on every enable, so a reused object
 * starts it over.
 */
using UnityEngine;
using Spine.Unity;
using static PrefabsPoolControl;
using Spine;

public class FxWood : MonoBehaviour
{
    public SkeletonAnimation SkeletonAnimation;
    private void OnEnable()
    {
        SkeletonAnimation.state.ClearTrack(0);
        SkeletonAnimation.state.SetAnimation(0, "Break",false);
    }
}
