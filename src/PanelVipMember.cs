/*
 * Shows the VIP offer and locks its start button once the VIP flag is stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelVipMember : MonoBehaviour {
    public Image ImageButtonStart;
    public Sprite Sprite3daysTrail;
    public Sprite SpriteStart3Trail;

    private void OnEnable() {
        // Any nonzero stored value counts as VIP; 0 is the default when the key is missing.
        if (PlayerPrefs.GetInt(Config.IsVipMember, 0) != 0) {
            BuyVipSuccess();
        }
    }

    public void ButtonBack() {
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1, 1);
        gameObject.SetActive(false);
    }

    public void ButtonStartForFree() {
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1, 1);
        // The purchase itself is handled by UnityIap; this panel changes the button only through
        // BuyVipSuccess.
        UnityIap.Instance.BuyVipMember();
    }

    public void BuyVipSuccess() {
        ImageButtonStart.sprite = Sprite3daysTrail;
        // Turning off raycastTarget stops the image from receiving pointer raycasts, so clicks no
        // longer reach it.
        ImageButtonStart.raycastTarget = false;
    }
}
