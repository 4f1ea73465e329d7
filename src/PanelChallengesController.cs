/*
 * Runs the chapter-select panel for the four challenge chapters. OnEnable labels each chapter with
 * Config.Challenges and the saved chapter index plus one, so a stored 0 reads as 1, and it resets
 * the background to the first image. Every chapter button follows one sequence. It shows the game
 * screen, copies the chapter's saved index into GameController.Ins.Challenges and sets ChapName.
 * It then calls StartChallenges with that chapter's list, sets the chapter's background and hides
 * this panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelChallengesController : MonoBehaviour {
    public Text TextCoin;
    public Text TxtChapFruits;
    public Text TxtChapCan;
    public Text TxtChapCake;
    public Text TxtChapRubber;

    private void OnEnable() {
        TxtChapFruits.text = Config.Challenges + (LoadDataPlayer.PlayerData.ChapFruits + 1);
        TxtChapCan.text = Config.Challenges + (LoadDataPlayer.PlayerData.ChapCan + 1);
        TxtChapCake.text = Config.Challenges + (LoadDataPlayer.PlayerData.ChapCake + 1);
        TxtChapRubber.text = Config.Challenges + (LoadDataPlayer.PlayerData.ChapRubber + 1);
        // Background 0 is used here, while the chapter buttons use indices 1 to 4.
        GameController.Ins.BackGround.sprite = GameController.Ins.ListBackGround[0];
    }

    /// <summary>
    /// Returns home without a sound; the click comes from the separate SoundButtonBack.
    /// </summary>
    public void ButtonBack() {
        CanvasController.Ins.HomeScence.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    public void SoundButtonBack() {
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1);
    }

    public void ButtonFruits() {
        CanvasController.Ins.GameScence.gameObject.SetActive(true);
        // Fruits pairs with ListChallenges1 and background 1, and Can, Cake and Rubber follow with
        // 2, 3 and 4.
        GameController.Ins.Challenges = LoadDataPlayer.PlayerData.ChapFruits;
        GameController.Ins.ChapName = Config.Fruits;
        GameController.Ins.StartChallenges(GameController.Ins.ListChallenges1);
        GameController.Ins.BackGround.sprite = GameController.Ins.ListBackGround[1];
        // The panel hides only after StartChallenges has been called.
        gameObject.SetActive(false);
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1);
    }

    public void ButtonCan() {
        CanvasController.Ins.GameScence.gameObject.SetActive(true);
        GameController.Ins.Challenges = LoadDataPlayer.PlayerData.ChapCan;
        GameController.Ins.ChapName = Config.Can;
        GameController.Ins.StartChallenges(GameController.Ins.ListChallenges2);
        GameController.Ins.BackGround.sprite = GameController.Ins.ListBackGround[2];
        gameObject.SetActive(false);
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1);
    }

    public void ButtonCake() {
        CanvasController.Ins.GameScence.gameObject.SetActive(true);
        GameController.Ins.Challenges = LoadDataPlayer.PlayerData.ChapCake;
        GameController.Ins.ChapName = Config.Cake;
        GameController.Ins.StartChallenges(GameController.Ins.ListChallenges3);
        GameController.Ins.BackGround.sprite = GameController.Ins.ListBackGround[3];
        gameObject.SetActive(false);
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1);
    }

    public void ButtonRubber() {
        CanvasController.Ins.GameScence.gameObject.SetActive(true);
        GameController.Ins.Challenges = LoadDataPlayer.PlayerData.ChapRubber;
        GameController.Ins.ChapName = Config.Rubber;
        GameController.Ins.StartChallenges(GameController.Ins.ListChallenges4);
        GameController.Ins.BackGround.sprite = GameController.Ins.ListBackGround[4];
        gameObject.SetActive(false);
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1);
    }
}
