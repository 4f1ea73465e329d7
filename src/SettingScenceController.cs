/*
 * Drives a settings panel. On enable it reads the sound, music, vibration and left-hand flags from
 * PlayerPrefs, sets each toggle to its final pose, and shows the Facebook and Google login state
 * as button sprites. It also disables the remove-ads buttons for purchases already recorded. The
 * toggle handlers flip the same keys, where a stored 0 means on and 1 means off, and pass the
 * sound and music state to SoundController. The share, login and restore handlers set
 * API.Instance.IsPauseSystem before handing off to a browser, login or purchase flow.
 */
using Firebase;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;

public class SettingScenceController : MonoBehaviour
{
	public Text TextCoin;
	public Animator AniButtonSound, AniButtonMusic, AniButtonVibration, AniBtnLeftHand;
	public Image ButtonFacebook, ButtonGoogle;
	public Sprite Connect, DisConnect;
	public Button BtnRemoveAds, BtnRemoveAdsContinue;

	private void OnEnable()
	{
		// Passing normalized time 1 starts the clip at its end, so the switch shows its state
		// without animating. A missing key reads as 0, so each setting defaults to on.
		if (PlayerPrefs.GetInt(Config.SoundKey, 0) == 0)
		{
			AniButtonSound.Play("On", 0, 1);
			SoundController.Instance.OnSound = true;
		}
		else
		{
			AniButtonSound.Play("Off", 0, 1);
			SoundController.Instance.OnSound = false;
		}

		if (PlayerPrefs.GetInt(Config.MusicKey, 0) == 0)
		{
			AniButtonMusic.Play("On", 0, 1);
			SoundController.Instance.OnMusic = true;
		}
		else
		{
			AniButtonMusic.Play("Off", 0, 1);
			SoundController.Instance.OnMusic = false;
		}

		if (PlayerPrefs.GetInt(Config.VibrateKey, 0) == 0)
		{
			AniButtonVibration.Play("On", 0, 1);
		}
		else
		{
			AniButtonVibration.Play("Off", 0, 1);
		}

		if (PlayerPrefs.GetInt(Config.LeftHandKey, 0) == 0)
		{
			AniBtnLeftHand.Play("On", 0, 1);
		}
		else
		{
			AniBtnLeftHand.Play("Off", 0, 1);
		}


		// The sprite shows the action offered: DisConnect while logged in, Connect otherwise.
		if (LoadDataPlayer.PlayerData.IsLoginFacebook)
		{
			ButtonFacebook.sprite = DisConnect;
		}
		else
		{
			ButtonFacebook.sprite = Connect;
		}
		if (LoadDataPlayer.PlayerData.IsLoginGoogle)
		{
			ButtonGoogle.sprite = DisConnect;
		}
		else
		{
			ButtonGoogle.sprite = Connect;
		}

		// No_Ads_Continue disables both buttons, while No_Ads alone disables only BtnRemoveAds.
		// Nothing in this class sets interactable back to true.
		if(PlayerPrefs.GetInt(Config.No_Ads, 0) == 1 || PlayerPrefs.GetInt(Config.No_Ads_Continue, 0) == 1)
        {
			BtnRemoveAds.interactable = false;
			if(PlayerPrefs.GetInt(Config.No_Ads_Continue, 0) == 1)
            {
				BtnRemoveAdsContinue.interactable = false;
			}
		}
	}

	public void ButtonBack()
	{
		SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1);
		CanvasController.Ins.HomeScence.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}
	public void ButtonSound()
	{
		// Play without a time argument starts from the beginning, so the switch animates. A stored
		// 0 means on, so this branch turns sound off and stores 1.
		if (PlayerPrefs.GetInt(Config.SoundKey, 0) == 0)
		{
			AniButtonSound.Play("Off");
			SoundController.Instance.OnSound = false;
			PlayerPrefs.SetInt(Config.SoundKey, 1);
		}
		else
		{
			AniButtonSound.Play("On");
			SoundController.Instance.OnSound = true;
			PlayerPrefs.SetInt(Config.SoundKey, 0);
		}
		SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1);
	}
	public void ButtonMusic()
	{
		if (PlayerPrefs.GetInt(Config.MusicKey, 0) == 0)
		{
			AniButtonMusic.Play("Off");
			SoundController.Instance.OnMusic = false;
			PlayerPrefs.SetInt(Config.MusicKey, 1);
		}
		else
		{
			AniButtonMusic.Play("On");
			SoundController.Instance.OnMusic = true;
			PlayerPrefs.SetInt(Config.MusicKey, 0);
		}
		SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1);
	}
	public void ButtonVibration()
	{
		if (PlayerPrefs.GetInt(Config.VibrateKey, 0) == 0)
		{
			AniButtonVibration.Play("Off");
			PlayerPrefs.SetInt(Config.VibrateKey, 1);
		}
		else
		{
			AniButtonVibration.Play("On");
			PlayerPrefs.SetInt(Config.VibrateKey, 0);
			// Vibrates once as feedback, and only when vibration is being switched on.
			Handheld.Vibrate();
		}
		SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1);
	}
	public void ButtonLeftHand()
	{
		if (PlayerPrefs.GetInt(Config.LeftHandKey, 0) == 0)
		{
			AniBtnLeftHand.Play("Off");
			PlayerPrefs.SetInt(Config.LeftHandKey, 1);
		}
		else
		{
			AniBtnLeftHand.Play("On");
			PlayerPrefs.SetInt(Config.LeftHandKey, 0);
		}
		SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1);
	}
	public void ButtonShareFace()
    {
		// Pauses the system before leaving the app to open the page in a browser.
		API.Instance.IsPauseSystem = true;
		Application.OpenURL("https://social.example/game-page");
		SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1);
	}

	public void ButtonRemoveAds()
    {
		SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1);
		UnityIap.Instance.NoAds();
    }
	public void ButtonRemoveAdsFreeContinue()
    {
		SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1);
		UnityIap.Instance.NoAdsAndContinue();
	}

	public void ButtonLoginFacebook()
    {
		API.Instance.IsPauseSystem = true;
		// On login the DisConnect sprite is set at once, before FBLogin reports any result, and
		// IsLoginFacebook is not set here. On logout the flag is cleared in memory without a call
		// to SaveDataPlayer.
		if (LoadDataPlayer.PlayerData.IsLoginFacebook)
        {
			LoadDataPlayer.PlayerData.IsLoginFacebook = false;
			FacebookController.Instance.FBLogout();
			ButtonFacebook.sprite = Connect;
        }
        else
        {
			FacebookController.Instance.FBLogin();
			ButtonFacebook.sprite = DisConnect;
        }
		SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1);
	}
	public void ButtonLoginGoogle()
    {
		API.Instance.IsPauseSystem = true;
		if (LoadDataPlayer.PlayerData.IsLoginGoogle)
        {
			LoadDataPlayer.PlayerData.IsLoginGoogle = false;
			// Saves the cleared flag before signing out of Google.
			LoadDataPlayer.SaveDataPlayer();
			GooglePlayServicesScript.Ins.OnLogOut();
			ButtonGoogle.sprite = Connect;
		}
        else
        {
			GooglePlayServicesScript.LogIn();
			ButtonGoogle.sprite = DisConnect;
		}
		SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1);
	}

	public void ButtonRestore()
    {
		API.Instance.IsPauseSystem = true;
		UnityIap.Instance.RestorePurchases();
    }
}
