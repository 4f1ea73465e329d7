/*
 * Drives the PvP game screen. On enable it fills both player slots, and SetTimeTurn starts a
 * 15-second turn timer that ticks every 0.1 s. CountTimeTurn shrinks and recolors the TimeLine
 * bar. At zero it hides the knife spawner and opens the win or lose panel, chosen by
 * GameController.Ins.AiComputer, unless the opposite panel is already up. OnApplicationPause
 * deducts the time spent paused from the turn.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GameScencePvpController : MonoBehaviour {
    public float TimeTurn;
    public Text UserName1;
    public Text UserName2;
    public Image ImgUserName1;
    public Image ImgUserName2;
    public Transform Pvp1;
    public Transform Pvp2;
    public Image TimeLine;
    public GameObject ForCus;
    private DateTime _oldTime;

    private void OnEnable() {
        CancelInvoke();
        if (LoadDataPlayer.PlayerData.IsLoginFacebook) {
            ImgUserName1.sprite = FacebookController.GetAvatarSprite();
            UserName1.text = LoadDataPlayer.PlayerData.NameFacebook;
        }
        else if (LoadDataPlayer.PlayerData.IsLoginGoogle) {
            ImgUserName1.sprite = GooglePlayServicesScript.GetAvatarGoogle();
            UserName1.text = LoadDataPlayer.PlayerData.NameGoogle;
        }
        else {
            ImgUserName1.sprite = GameController.Ins.ImagePlayer;
            // Guest name: integer Range gives a number from 1000 to 4999.
            UserName1.text = "Player" + UnityEngine.Random.Range(1000, 5000);
        }

        UserName2.text = GameController.Ins.AiName;
        ImgUserName2.sprite = GameController.Ins.AiSprite;
        ForCus.SetActive(false);
    }

    public void SetTimeTurn() {
        ForCus.SetActive(false);
        TimeTurn = 15;
        TimeLine.fillAmount = 1;
        TimeLine.color = Color.cyan;
        // Stops any running tick first; otherwise two repeating timers would drain the turn twice
        // as fast.
        CancelInvoke("CountTimeTurn");
        InvokeRepeating("CountTimeTurn", 0f, 0.1f);
    }

    public void CountTimeTurn() {
        TimeTurn -= 0.1f;
        var value = TimeTurn / 15;
        // The value is the fraction of the turn left: red with the focus marker at 4.5 s or less,
        // yellow below 9 s, otherwise the cyan set at the start of the turn.
        if (value <= 0.3f) {
            TimeLine.color = Color.red;
            ForCus.SetActive(true);
        }
        else if (value < 0.6f) {
            TimeLine.color = Color.yellow;
        }

        TimeLine.fillAmount = value;
        if (TimeTurn <= 0) {
            ForCus.SetActive(false);
            if (GameController.Ins.AiComputer) {
                GameController.Ins.SpawnKnifePoss.gameObject.SetActive(false);
                if (!CanvasController.Ins.PanelPvpLose.gameObject.activeInHierarchy)
                    CanvasController.Ins.PanelPvpWin.gameObject.SetActive(true);
            }
            else {
                GameController.Ins.SpawnKnifePoss.gameObject.SetActive(false);
                if (!CanvasController.Ins.PanelPvpWin.gameObject.activeInHierarchy)
                    CanvasController.Ins.PanelPvpLose.gameObject.SetActive(true);
            }

            CancelInvoke();
        }
    }

    public void OnDisable() {
        CancelInvoke();
    }

    private void OnApplicationPause(bool pauseStatus) {
        if (GameController.Ins.ModeMulltil) {
            if (pauseStatus) {
                _oldTime = DateTime.Now;
            }
            else {
                // Being away longer than the remaining turn counts as a loss. With 6 s left, an 8
                // s pause opens the lose panel, while a 4 s pause leaves 2 s.
                if ((DateTime.Now - _oldTime).TotalSeconds > TimeTurn) {
                    CancelInvoke();
                    GameController.Ins.SpawnKnifePoss.gameObject.SetActive(false);
                    if (!CanvasController.Ins.PanelPvpWin.gameObject.activeInHierarchy) {
                        CanvasController.Ins.PanelPvpLose.gameObject.SetActive(true);
                    }
                }
                else {
                    TimeTurn -= (float) (DateTime.Now - _oldTime).TotalSeconds;
                }
            }
        }
    }
}
