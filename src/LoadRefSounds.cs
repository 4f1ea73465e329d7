using UnityEngine;

/// <summary>
/// Holds the clip list assigned in the inspector; every script reaches its sounds through Ins.
/// </summary>
public class LoadRefSounds : MonoBehaviour
{
    public static LoadRefSounds Ins;

    public SoundControllerTmp SoundControllerTmp;

    private void Awake()
    {
        Ins = this;
    }
}
