/*
 * Runs the home screen. OnEnable restores the saved background index and shows the best stage and
 * score. The public Start applies the VIP button look and the equipped knife's sprite, and the
 * shop calls it again after a knife is equipped. The mode buttons hand off to other panels through
 * CanvasController.Ins and hide this screen. While the screen is active, Update cycles the
 * background on taps that land outside the UI.
 */
using DG.Tweening;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HomeScenceController : MonoBehaviour{
	public Text TextCoin;
	public Image ImgKnife;
	public Text TextStage;
	public Text TextScore;
	public Button BtnVip;
	public Sprite SpriteVipActive;
	public Sprite SpriteVipBecame;

	private void OnEnable() {
		// The background index is kept in PlayerPrefs under "IdBackGround" (default 0) and is
		// shared with Update.
		var bgId = PlayerPrefs.GetInt("IdBackGround", 0);
		GameController.Ins.BackGround.sprite = GameController.Ins.ListBackGround[bgId];
		TextStage.text = "Stage "+LoadDataPlayer.PlayerData.HighState;
		TextScore.text = "Score "+LoadDataPlayer.PlayerData.HighScore;
	}

	public void Start(){
		// Only switches to the VIP look; switching back is left to NoneBuyVip.
		if (PlayerPrefs.GetInt(Config.IsVipMember, 0) != 0) {
			BuyVipSuccess();
		}

		ImgKnife.sprite = GameController.Ins.ListSprite[LoadDataPlayer.PlayerData.IdKnife];
		ImgKnife.SetNativeSize();
	}

	public void ButtonChallenges() {
		DOTween.ClearCachedTweens();
		FirebaseAnalytics.LogEvent("ModeChallenges", "Mode", "SelectChallenges");
		this.gameObject.SetActive(false);
		CanvasController.Ins.PanelSellectChap.gameObject.SetActive(true);
		SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1);
	}

	public void ButtonPlay() {
		DOTween.ClearCachedTweens();
		FirebaseAnalytics.LogEvent("ModeNormal", "Mode", "SelectNormal");
		CanvasController.Ins.GameScence.gameObject.SetActive(true);
		GameController.Ins.PlayGame();
		this.gameObject.SetActive(false);
		SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1);
	}

	public void ButtonMulti() {
		DOTween.ClearCachedTweens();
		FirebaseAnalytics.LogEvent("ModeMulti", "Mode", "SelectMulti");

		// A saved Facebook or Google login is run again before the PvP panel opens; with neither,
		// the login panel opens instead. The home screen hides in every branch.
		if (LoadDataPlayer.PlayerData.IsLoginFacebook) {
			FacebookController.Instance.FBLogin();
			CanvasController.Ins.PanelPvp.gameObject.SetActive(true);
		}
		else if (LoadDataPlayer.PlayerData.IsLoginGoogle) {
			GooglePlayServicesScript.LogIn();
			CanvasController.Ins.PanelPvp.gameObject.SetActive(true);
		}
		else {
			CanvasController.Ins.PanelLogin.gameObject.SetActive(true);
		}

		this.gameObject.SetActive(false);
		SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1);
	}

	public void ButtonSetting() {
		CanvasController.Ins.SettingScence.gameObject.SetActive(true);
		SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1);
	}

	public void ButtonVip() {
		CanvasController.Ins.PanelVipMember.gameObject.SetActive(true);
		SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1);
	}

	private void Update() {
		// Checks both pointer id -1 (mouse) and 0 (first touch), so taps on buttons do not also
		// change the background.
		if (SwipeControll.Ins.Tap && !EventSystem.current.IsPointerOverGameObject(-1) &&
		    !EventSystem.current.IsPointerOverGameObject(0)) {
			var bgId = PlayerPrefs.GetInt("IdBackGround", 0);
			// Wraps around: with 5 backgrounds, index 4 goes to 0 and index 2 goes to 3.
			if (bgId < GameController.Ins.ListBackGround.Count - 1)
				bgId++;
			else
				bgId = 0;
			PlayerPrefs.SetInt("IdBackGround", bgId);
			GameController.Ins.BackGround.sprite = GameController.Ins.ListBackGround[bgId];
			SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.SetBg);
		}
	}
	private void OnDisable() {
		// Leaving the home screen plays the cheat panel's exit animation.
		CanvasController.Ins.PanelCheat.GetComponent<Animator>().Play("PanelCheatOut");
	}

	public void BuyVipSuccess() {
		BtnVip.GetComponent<Image>().sprite = SpriteVipActive;
		BtnVip.GetComponent<Image>().SetNativeSize();
		// Turning off raycasts makes the VIP button ignore taps once it is bought; NoneBuyVip
		// turns them back on.
		BtnVip.GetComponent<Image>().raycastTarget = false;
	}

	public void NoneBuyVip() {
		BtnVip.GetComponent<Image>().sprite = SpriteVipBecame;
		BtnVip.GetComponent<Image>().SetNativeSize();
		BtnVip.GetComponent<Image>().raycastTarget = true;
	}
	public void PlaySoundTextName()
	{
		SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Text_name);
	}
	public void PlaySoundThrowKnife2()
	{
		SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Throw_knife2);
	}
	public void PlaySoundEvKnifeHit()
	{
		SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Hit_Wood);
	}
}
