/*
 * Declares a MonoBehaviour whose only member is a private StartGame method.
 */
using static PrefabsPoolControl;
using UnityEngine;

public class CountSeedController : MonoBehaviour {
    private void StartGame() {}
}
