/*
 * Shows the challenge-complete screen with the chapter name and challenge number. It lets the
 * player return to chapter selection or load the next challenge. ActivePanelDone is true while the
 * panel is shown, and either button clears it. Because it is NonSerialized, it is not stored with
 * the scene and starts false.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelDoneChallengsController : MonoBehaviour
{
    public Text TextCoin;
    public Text TxtChapName;
    public Text TxtChallengesStage;
    [System.NonSerialized]
    public bool ActivePanelDone;

    private void OnEnable()
    {
        ActivePanelDone = true;
        TxtChapName.text = GameController.Ins.ChapName;
        // Challenges has already moved past the completed one, so it is that challenge's 1-based number.
        TxtChallengesStage.text = "CHAllENGES " + GameController.Ins.Challenges + " COMPLETE";
    }

    public void ButtonBack()
    {
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1, 1);
        ActivePanelDone = false;
        gameObject.SetActive(false);
        // Going back shows the chapter selection panel and hides the game scene, leaving the stage
        // unloaded.
        CanvasController.Ins.PanelSellectChap.gameObject.SetActive(true);
        CanvasController.Ins.GameScence.gameObject.SetActive(false);
    }

    public void ButtonNexChallenges()
    {
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1, 1);
        ActivePanelDone = false;
        // Loads the next stage before this panel deactivates itself.
        GameController.Ins.LoadStage();
        gameObject.SetActive(false);
    }
}
