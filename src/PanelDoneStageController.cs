/*
 * Runs the panel shown when a stage ends. On each activation it fills the result labels for the
 * current mode, may open the rating popup, picks one promotion button at random and unlocks at
 * most one newly earned knife. The random pick is stored in _rdButton, and ButtonRandomAction
 * later performs the matching action, so RandomButtonAction must run before that button is
 * pressed. Back, Restart and the challenge promotion hide this panel and switch to home, chapter
 * selection or a new game. Back, the challenge path of Restart and the challenge promotion also
 * clear ActivePanelDone.
 */
using System.Collections;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;

public class PanelDoneStageController : MonoBehaviour
{
    public Text TextCoin;
    public Text TxtCountKnife;
    public Text TextCountStage;
    public Text BackText;
    public Sprite SpriteBtnRemoveAds;
    public Sprite SpriteBtnChallenger;
    public Sprite SpriteBtnVipMember;
    public Sprite SpriteBtnWatchVideo;
    public Image ImgButtonRandom;
    /// <summary>
    /// Unity does not serialize this field, so it starts false and is never stored in the scene.
    /// OnEnable sets it, and the paths that leave the panel clear it.
    /// </summary>
    [System.NonSerialized]
    public bool ActivePanelDone;
    /// <summary>
    /// Code of the promotion chosen by RandomButtonAction: 0 watch video, 1 remove ads, 2 VIP
    /// panel, 3 chapter selection. ButtonRandomAction dispatches on this value.
    /// </summary>
    private int _rdButton;

    private void OnEnable()
    {
        ActivePanelDone = true;
        // Challenge mode is checked first. If neither mode flag is set, the three labels keep
        // whatever text they already had.
        if (GameController.Ins.ModeChallenges)
        {
            TxtCountKnife.text = GameController.Ins.ChapName;
            // Challenges is shown one-based, so a value of 0 reads "CHALLENGES 1 FAILED".
            TextCountStage.text = "CHALLENGES " + (GameController.Ins.Challenges + 1) + " FAILED";
            BackText.text = "CHALLENGES";
        }
        else if (GameController.Ins.ModeNormal)
        {
            TxtCountKnife.text = GameController.Ins.CountKnifeHit.ToString();
            TextCountStage.text = "Stage " + GameController.Ins.CountStageFinish;
            BackText.text = "HOME";
        }

        // The rating popup is offered only when the play counter equals exactly 10, 50 or 100,
        // never at the counts in between.
        if (GameController.Ins.CountPlayShowRate == 10 || GameController.Ins.CountPlayShowRate == 50 || GameController.Ins.CountPlayShowRate == 100)
        {
            // The never-rate flag only keeps the popup closed; the promotion button and the knife
            // unlock check below still run.
            if (PlayerPrefs.GetInt(Config.NeverRate) == 0)
                CanvasController.Ins.PanelRate.gameObject.SetActive(true);
        }
        // The promotion is chosen before CheckEquipKnife runs, and CheckEquipKnife may then open
        // the knife unlock panel.
        RandomButtonAction();
        CheckEquipKnife();
    }

    /// <summary>
    /// Checks knife slots 1 to 6 and then slot 9, in that order. It unlocks only the first slot
    /// whose collected count has reached the shop's required number and that is not yet open. For
    /// example, if slots 2 and 5 both qualify, only 2 is queued and saved now. Slot 5 waits for a
    /// later activation.
    /// </summary>
    private void CheckEquipKnife()
    {
        if (LoadDataPlayer.PlayerData.DataKnifeShop[1].Count >= GameController.Ins.DataShop.DataShop[1].Number
            && !LoadDataPlayer.PlayerData.DataKnifeShop[1].IsKnifeOpen)
        {
            GameController.Ins.ListEquipIdKnife.Add(1);
            LoadDataPlayer.PlayerData.DataKnifeShop[1].IsKnifeOpen = true;
            LoadDataPlayer.SaveDataPlayer();
        }
        else if (LoadDataPlayer.PlayerData.DataKnifeShop[2].Count >= GameController.Ins.DataShop.DataShop[2].Number
          && !LoadDataPlayer.PlayerData.DataKnifeShop[2].IsKnifeOpen)
        {
            GameController.Ins.ListEquipIdKnife.Add(2);
            LoadDataPlayer.PlayerData.DataKnifeShop[2].IsKnifeOpen = true;
            LoadDataPlayer.SaveDataPlayer();
        }
        else if (LoadDataPlayer.PlayerData.DataKnifeShop[3].Count >= GameController.Ins.DataShop.DataShop[3].Number
            && !LoadDataPlayer.PlayerData.DataKnifeShop[3].IsKnifeOpen)
        {
            GameController.Ins.ListEquipIdKnife.Add(3);
            LoadDataPlayer.PlayerData.DataKnifeShop[3].IsKnifeOpen = true;
            LoadDataPlayer.SaveDataPlayer();
        }
        else if (LoadDataPlayer.PlayerData.DataKnifeShop[4].Count >= GameController.Ins.DataShop.DataShop[4].Number
          && !LoadDataPlayer.PlayerData.DataKnifeShop[4].IsKnifeOpen)
        {
            GameController.Ins.ListEquipIdKnife.Add(4);
            LoadDataPlayer.PlayerData.DataKnifeShop[4].IsKnifeOpen = true;
            LoadDataPlayer.SaveDataPlayer();
        }
        else if (LoadDataPlayer.PlayerData.DataKnifeShop[5].Count >= GameController.Ins.DataShop.DataShop[5].Number
          && !LoadDataPlayer.PlayerData.DataKnifeShop[5].IsKnifeOpen)
        {
            GameController.Ins.ListEquipIdKnife.Add(5);
            LoadDataPlayer.PlayerData.DataKnifeShop[5].IsKnifeOpen = true;
            LoadDataPlayer.SaveDataPlayer();
        }
        else if (LoadDataPlayer.PlayerData.DataKnifeShop[6].Count >= GameController.Ins.DataShop.DataShop[6].Number
          && !LoadDataPlayer.PlayerData.DataKnifeShop[6].IsKnifeOpen)
        {
            GameController.Ins.ListEquipIdKnife.Add(6);
            LoadDataPlayer.PlayerData.DataKnifeShop[6].IsKnifeOpen = true;
            LoadDataPlayer.SaveDataPlayer();
        }
        else if (LoadDataPlayer.PlayerData.DataKnifeShop[9].Count >= GameController.Ins.DataShop.DataShop[9].Number
         && !LoadDataPlayer.PlayerData.DataKnifeShop[9].IsKnifeOpen)
        {
            GameController.Ins.ListEquipIdKnife.Add(9);
            LoadDataPlayer.PlayerData.DataKnifeShop[9].IsKnifeOpen = true;
            LoadDataPlayer.SaveDataPlayer();
        }

        // The test counts the whole list, so any ids already queued in ListEquipIdKnife also open
        // the equip panel, which starts reading the list from index 0.
        if (GameController.Ins.ListEquipIdKnife.Count > 0)
        {
            SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Unlock_Knife_Popup, 1f);
            CanvasController.Ins.PanelEquipKnife.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Hides this panel first, then shows chapter selection in challenge mode or home in normal
    /// mode. The game scene is hidden in either case.
    /// </summary>
    public void ButtonBack()
    {
        gameObject.SetActive(false);
        ActivePanelDone = false;
        if (GameController.Ins.ModeChallenges)
        {
            CanvasController.Ins.PanelSellectChap.gameObject.SetActive(true);
        }
        else if (GameController.Ins.ModeNormal)
        {
            CanvasController.Ins.HomeScence.gameObject.SetActive(true);
        }

        CanvasController.Ins.GameScence.gameObject.SetActive(false);
    }

    public void ButtonRestart()
    {
        gameObject.SetActive(false);
        // Clears DOTween's cache of reusable tweens before either a new game or chapter selection
        // starts.
        DG.Tweening.DOTween.ClearCachedTweens();

        // A failed challenge is not replayed directly: the player goes back to chapter selection.
        // Only the other modes start a new game here.
        if (GameController.Ins.ModeChallenges)
        {
            ActivePanelDone = false;
            CanvasController.Ins.PanelSellectChap.gameObject.SetActive(true);
            CanvasController.Ins.GameScence.gameObject.SetActive(false);
        }
        else
        {
            CanvasController.Ins.GameScence.gameObject.SetActive(true);
            GameController.Ins.PlayGame();
        }
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1, 1f);
    }

    public void ButtonShare()
    {
        API.Instance.IsPauseSystem = true;
        // The coroutine runs up to its first yield here and does the sharing on the next frame, so
        // the click sound below is requested before the share dialog opens.
        StartCoroutine(CROneStepSharing());
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1, 1f);
    }

    IEnumerator CROneStepSharing()
    {
        yield return null;
        var shareBtn = new NativeShare();
        shareBtn.SetText("https://play.google.com/store/apps/details?id=valmerix.net");
        shareBtn.SetTitle("Get it now!");
        shareBtn.Share();
        // The analytics event is logged as soon as Share() returns, independent of any outcome of
        // the share.
        FirebaseAnalytics.LogEvent("ShareLink", "Share", "Share");

    }

    /// <summary>
    /// Chooses one promotion, shows its sprite and records its code in _rdButton. In both modes the
    /// video button wins 80 in 100 rolls, but only while fewer than 10 videos have been watched and
    /// an ad is ready. Otherwise, players with either no-ads flag set never see the remove-ads
    /// button. If neither mode flag is set, the button is shown with its previous sprite and code.
    /// </summary>
    private void RandomButtonAction()
    {
        ImgButtonRandom.gameObject.SetActive(true);
        if (GameController.Ins.ModeNormal)
        {
            if (Random.Range(0, 100) < 80
                 && GameController.Ins.CountClickBtnWatchVideo < 10
                 && API.Instance.Unity.IsVideoAvailable())
            {
                ImgButtonRandom.sprite = SpriteBtnWatchVideo;
                _rdButton = 0;
            }
            else if (PlayerPrefs.GetInt(Config.No_Ads) == 1 || PlayerPrefs.GetInt(Config.No_Ads_Continue) == 1)
            {
                // Players who already have no ads get VIP or the challenger button, 50 in 100
                // each.
                if (Random.Range(0, 100) < 50)
                {
                    ImgButtonRandom.sprite = SpriteBtnVipMember;
                    _rdButton = 2;
                }
                else
                {
                    ImgButtonRandom.sprite = SpriteBtnChallenger;
                    _rdButton = 3;
                }
            }
            else
            {
                // rd 0–32 gives remove ads, 33–65 gives VIP and 66–99 gives challenger, so the
                // chances are 33, 33 and 34 in 100.
                int rd = Random.Range(0, 100);
                if (rd < 33)
                {
                    ImgButtonRandom.sprite = SpriteBtnRemoveAds;
                    _rdButton = 1;
                }
                else if (rd < 66)
                {
                    ImgButtonRandom.sprite = SpriteBtnVipMember;
                    _rdButton = 2;
                }
                else
                {
                    ImgButtonRandom.sprite = SpriteBtnChallenger;
                    _rdButton = 3;
                }
            }
        }
        else if (GameController.Ins.ModeChallenges)
        {
            if (Random.Range(0, 100) < 80
                && GameController.Ins.CountClickBtnWatchVideo < 10
                && API.Instance.Unity.IsVideoAvailable())
            {
                ImgButtonRandom.sprite = SpriteBtnWatchVideo;
                _rdButton = 0;
            }
            else if (PlayerPrefs.GetInt(Config.No_Ads) == 1 || PlayerPrefs.GetInt(Config.No_Ads_Continue) == 1)
            {
                ImgButtonRandom.sprite = SpriteBtnVipMember;
                _rdButton = 2;
            }
            else
            {
                if (Random.Range(0, 100) < 50)
                {
                    ImgButtonRandom.sprite = SpriteBtnRemoveAds;
                    _rdButton = 1;
                }
                else
                {
                    ImgButtonRandom.sprite = SpriteBtnVipMember;
                    _rdButton = 2;
                }
            }
        }

    }

    /// <summary>
    /// Acts on the promotion last chosen by RandomButtonAction. Any code outside 0–3 does nothing.
    /// </summary>
    public void ButtonRandomAction()
    {
        if (_rdButton == 0)
        {
            // The reward happens only inside the callback passed to ShowVideo, not when the button
            // is pressed. Each callback adds 50 coins, so 120 coins become 170, and it also counts
            // one more watched video.
            API.Instance.ShowVideo(() =>
            {
                LoadDataPlayer.PlayerData.Coin += 50;
                LoadDataPlayer.SaveDataPlayer();
                GameController.Ins.ShowCoinHandle(LoadDataPlayer.PlayerData.Coin);
                GameController.Ins.CountClickBtnWatchVideo++;
                // Hides the button once the watch count reaches 10 or no further ad is available.
                if (GameController.Ins.CountClickBtnWatchVideo >= 10
                     || !API.Instance.Unity.IsVideoAvailable())
                {
                    ImgButtonRandom.gameObject.SetActive(false);
                }
            });
        }
        else if (_rdButton == 1)
        {
            SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1, 1f);
            UnityIap.Instance.NoAds();
        }
        else if (_rdButton == 2)
        {
            CanvasController.Ins.PanelVipMember.gameObject.SetActive(true);
            SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1, 1f);
        }
        else if (_rdButton == 3)
        {
            // Goes to the same place as the challenge path of ButtonBack, but this panel is hidden
            // last.
            ActivePanelDone = false;
            CanvasController.Ins.PanelSellectChap.gameObject.SetActive(true);
            CanvasController.Ins.GameScence.gameObject.SetActive(false);
            this.gameObject.SetActive(false);

        }
    }
}
