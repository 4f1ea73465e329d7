/*
 * Holds references to every screen and panel and exposes this component through the static Ins,
 * which other scripts use to open and close them. Awake sets Ins, so it is in place before any
 * Start runs. Start switches off every listed object and then turns HomeScence back on, leaving
 * the home screen as the only one shown at launch.
 */
using UnityEngine;

public class CanvasController : MonoBehaviour {
    public Transform HomeScence;
    public Transform GameScence;
    public Transform SettingScence;
    public Transform ShopScence;
    public Transform PanelDone;
    public Transform PanelContinue;
    public Transform PanelEquipKnife;
    public Transform PanelSellectChap;
    public Transform PanelDoneChallengs;
    public Transform PanelCheat;
    public Transform PanelPvp;
    public Transform GameScencePvp;
    public Transform PanelPvpWin;
    public Transform PanelPvpLose;
    public Transform PanelLogin;
    public Transform PanelNotConnect;
    public Transform PanelClampCoin;
    public Transform PanelRate;
    public Transform PanelVipMember;
    public Transform PanelDefeatBoss;
    public Transform PanelDesPowerUp;
    public Transform PanelPowerUp;
    /// <summary>
    /// Assigned in Awake and read by other scripts as CanvasController.Ins.
    /// </summary>
    public static CanvasController Ins;
    /// <summary>
    /// Flipped by the cheat panel's free-continue button.
    /// </summary>
    public bool IsTest;

    private void Awake() {
        Ins = this;
    }

    private void Start() {
        HomeScence.gameObject.SetActive(false);
        PanelLogin.gameObject.SetActive(false);
        GameScence.gameObject.SetActive(false);
        SettingScence.gameObject.SetActive(false);
        ShopScence.gameObject.SetActive(false);
        PanelDone.gameObject.SetActive(false);
        PanelContinue.gameObject.SetActive(false);
        PanelEquipKnife.gameObject.SetActive(false);
        PanelSellectChap.gameObject.SetActive(false);
        PanelDoneChallengs.gameObject.SetActive(false);
        PanelCheat.gameObject.SetActive(false);
        PanelPvp.gameObject.SetActive(false);
        GameScencePvp.gameObject.SetActive(false);
        PanelPvpLose.gameObject.SetActive(false);
        PanelPvpWin.gameObject.SetActive(false);
        PanelNotConnect.gameObject.SetActive(false);
        PanelClampCoin.gameObject.SetActive(false);
        PanelPowerUp.gameObject.SetActive(false);
        PanelRate.gameObject.SetActive(false);
        PanelVipMember.gameObject.SetActive(false);
        PanelDefeatBoss.gameObject.SetActive(false);
        PanelDesPowerUp.gameObject.SetActive(false);
        // Reactivated after the full round of deactivations, so it is the only screen left on.
        HomeScence.gameObject.SetActive(true);
    }
}
