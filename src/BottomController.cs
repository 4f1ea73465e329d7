/*
 * Button handlers that each play the click sound first, then open the knife shop, an external
 * store page, the leaderboard after sign-in, or the power-up panel.
 */
using UnityEngine;

public class BottomController : MonoBehaviour
{
    public void ButtonShopKnife() {
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1);
        CanvasController.Ins.ShopScence.gameObject.SetActive(true);
        // Each result panel is hidden only when its controller reports it active; the shop opens
        // either way.
        if (CanvasController.Ins.PanelDone.GetComponent<PanelDoneStageController>().ActivePanelDone) 
        {
            CanvasController.Ins.PanelDone.gameObject.SetActive(false);
        }
        if (CanvasController.Ins.PanelDoneChallengs.GetComponent<PanelDoneChallengsController>().ActivePanelDone) 
        {
            CanvasController.Ins.PanelDoneChallengs.gameObject.SetActive(false);
        }
    }
    public void ButtonRate() {
        // Sets the pause flag before focus moves to the external page.
        API.Instance.IsPauseSystem = true;
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1);
        Application.OpenURL("https://play.google.com/store/apps/details?id=valmerix.net");
    }
    public void ButtonLeaderBoard() {
        API.Instance.IsPauseSystem = true;
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1);
       // The leaderboard opens from the login callback, so it waits for sign-in to finish.
       GooglePlayServicesScript.LogIn(() => {
            GooglePlayServicesScript.OnShowLeaderBoard();
        });
      
    }
    public void ButtonPowerUp() {
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1);
        CanvasController.Ins.PanelPowerUp.gameObject.SetActive(true);
    }
}
