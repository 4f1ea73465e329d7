/*
 * Backs a testing panel. One button toggles CanvasController.Ins.IsTest and relabels itself, one
 * adds 1000 coins, saves and refreshes the coin display, and one resets the player's data.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelCheatController : MonoBehaviour {
    public Text TxtFreeContinue;

    public void ButtonFreeContinue() {
        if (CanvasController.Ins.IsTest) {
            CanvasController.Ins.IsTest = false;
            TxtFreeContinue.text = "FreeContinue False";
        }
        else {
            CanvasController.Ins.IsTest = true;
            TxtFreeContinue.text = "FreeContinue True";
        }
    }

    public void ButtonFreeCoin() {
        LoadDataPlayer.PlayerData.Coin += 1000;
        LoadDataPlayer.SaveDataPlayer();
        GameController.Ins.ShowCoinHandle(LoadDataPlayer.PlayerData.Coin);
    }

    public void ButtonReset() {
        LoadDataPlayer.ResetDataPlayer();
    }
}
