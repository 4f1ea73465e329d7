/*
 * Handles the three buttons of the rate prompt.
 */
using UnityEngine;

public class PanelRateController : MonoBehaviour {
    public void ButtonNever() {
        // The stored 1 under Config.NeverRate is the only choice this panel persists; Later just
        // closes the panel.
        PlayerPrefs.SetInt(Config.NeverRate, 1);
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1, 1);
        gameObject.SetActive(false);
    }

    public void Buttonlater() {
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1, 1);
        gameObject.SetActive(false);
    }

    public void ButtonRate() {
        // Sets the pause flag before opening the store page, and the panel stays open.
        API.Instance.IsPauseSystem = true;
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1, 1);
        Application.OpenURL("https://play.google.com/store/apps/details?id=valmerix.net");
    }
}
