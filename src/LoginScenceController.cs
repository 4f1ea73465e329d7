/*
 * Runs the login panel shown before PvP. Both login buttons set API.Instance.IsPauseSystem and
 * pass ButtonGuest as the callback; when ButtonGuest runs, it opens the PvP panel and hides this
 * one. The guest button takes that path directly, and Back returns to the home screen.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class LoginScenceController : MonoBehaviour {
    public void ButtonLogin() {
        API.Instance.IsPauseSystem = true;
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1);
        FacebookController.Instance.FBLogin(ButtonGuest);
    }

    public void ButtonLoginGoogle() {
        API.Instance.IsPauseSystem = true;
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1);
        GooglePlayServicesScript.LogIn(ButtonGuest);
    }

    public void ButtonGuest() {
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1);
        CanvasController.Ins.PanelPvp.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    public void ButtonBack() {
        CanvasController.Ins.HomeScence.gameObject.SetActive(true);
        gameObject.SetActive(false);
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1);
    }
}
