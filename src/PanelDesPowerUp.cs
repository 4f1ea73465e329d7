/*
 * Sets a power-up display's icon and title for either second chance or extra continue, and offers
 * parameterless methods that play the power-up start and end sounds.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelDesPowerUp : MonoBehaviour
{
    public Image ImgIcon;
    public Text TextDes;
    public Sprite SecondChange, ExtraContinue;

    public void InitSecondChange()
    {
        ImgIcon.sprite = SecondChange;
        TextDes.text = "SECOND CHANCE";
    }

    public void InitExtraContinue()
    {
        ImgIcon.sprite = ExtraContinue;
        TextDes.text = "EXTRA CONTINUED";
    }

    public void PlaySoundStartPowerUp()
    {
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.startPowerUp, 1);
    }
    public void PlaySoundEndPowerUp()
    {
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.endPowerUp, 1);
    }
}
