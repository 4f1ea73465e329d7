/*
 * Runs a free-gift button on a cooldown of 14400 seconds (four hours), measured from a timestamp
 * kept in PlayerPrefs, so the wait carries over between sessions. OnEnable compares the current
 * time with that stamp. It then either shows the gift state or starts a once-per-second countdown,
 * and TimeCountDown switches to the gift state when the countdown reaches zero. Whether TextTime
 * is visible also serves as the ready signal, because PlayGift claims only while it is hidden. A
 * claim adds random coins, possibly an extra roll and a VIP doubling, then saves, writes a new
 * stamp and restarts the countdown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static PrefabsPoolControl;
using UnityEngine;
using UnityEngine.UI;

public class ButtonGiftController : MonoBehaviour {
    public Text TextTime;
    /// <summary>
    /// Cooldown in seconds. Because it stays under five hours, the single hours digit in
    /// TimeCountDown's label is enough.
    /// </summary>
    private readonly int _totalTime = 14400;
    public int CountTime;
    private Animator _animator;
    // Set while a claim's reward sequence runs, so a second tap cannot claim the same gift again.
    private bool _isClaiming;

    private void Awake() {
        // On first run there is no stamp yet, so the cooldown starts now and the first gift
        // becomes ready four hours after first launch.
        if (PlayerPrefs.GetString(Config.DateTimeGif, "") == "")
            PlayerPrefs.SetString(Config.DateTimeGif, DateTime.Now.ToString());
        _animator = GetComponent<Animator>();
    }

    private void OnEnable() {
        // A claim cut short by hiding the button stopped its coroutine, so the flag starts clear.
        _isClaiming = false;
        var oldTime = Convert.ToDateTime(PlayerPrefs.GetString(Config.DateTimeGif));
        TimeSpan elapsed = DateTime.Now - oldTime;
        // Only when strictly more than the full cooldown has passed: the gift is ready, so the
        // label is hidden and any running countdown is stopped.
        if (elapsed.TotalSeconds > _totalTime) {
            TextTime.gameObject.SetActive(false);
            CancelInvoke();
            _animator.Play("Gift");
        }
        else {
            _animator.Play("Idle");
            transform.localEulerAngles = Vector3.zero;

            // Remaining seconds, truncated. For example, 3600.7 s elapsed gives 14400 - 3600 =
            // 10800, and the first tick, which runs without delay, shows 2:59:59.
            CountTime = _totalTime - (int) elapsed.TotalSeconds;
            TextTime.gameObject.SetActive(true);
            InvokeRepeating("TimeCountDown", 0, 1f);
        }
    }

    private void OnDisable() {
        CancelInvoke();
    }

    private void TimeCountDown() {
        // Decrements before formatting, so a CountTime of 3725 becomes 3724 and is shown as
        // 1:02:04.
        CountTime--;
        var t = TimeSpan.FromSeconds(CountTime);
        TextTime.text = t.Hours.ToString("0") + ":" + t.Minutes.ToString("00") + ":" + t.Seconds.ToString("00");
        // At zero or below, hiding the label is what makes PlayGift's claim condition true.
        if (CountTime <= 0) {
            _animator.Play("Gift");
            CancelInvoke("TimeCountDown");
            TextTime.gameObject.SetActive(false);
        }
    }

    public void ButtonGift() {
        StartCoroutine(PlayGift());
    }

    private IEnumerator PlayGift() {
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1);
        // Claims only while the timer text is hidden and no claim is running; taps during the
        // countdown or the reward sequence do nothing beyond the click sound.
        if (!TextTime.gameObject.activeInHierarchy && !_isClaiming) {
            _isClaiming = true;
            CanvasController.Ins.PanelClampCoin.gameObject.SetActive(true);
            // Integer Range excludes its maximum, so the base bonus is 100 to 149 coins.
            int coinBonus = UnityEngine.Random.Range(100, 150);
            SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Coins_Drop);
            LoadRefPrefaps.Ins.PrefabsPool.ItemDrop_01.Spawn();
            LoadDataPlayer.PlayerData.Coin += coinBonus;
            CanvasController.Ins.PanelClampCoin.GetComponent<ClampCoinController>().TextCoin.text =
                "FREE GIFTS\n+" + coinBonus;
            CanvasController.Ins.PanelClampCoin.GetComponent<Animator>().Play(0);

            // Range(0, 100) yields 0 to 99, so a PercentMoreCoinFreeGift of 25 passes on 25 of the
            // 100 values, and 0 never passes.
            if (UnityEngine.Random.Range(0, 100) < LoadDataPlayer.PlayerData.PercentMoreCoinFreeGift) {
                yield return new WaitForSeconds(3.0f);
                int coinBonus2 = UnityEngine.Random.Range(100, 150);
                LoadDataPlayer.PlayerData.Coin += coinBonus2;
                SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Coins_Drop);
                LoadRefPrefaps.Ins.PrefabsPool.ItemDrop_01.Spawn();
                CanvasController.Ins.PanelClampCoin.GetComponent<ClampCoinController>().TextCoin.text =
                    "MORE COIN IN FREE GIFTS\n+" + coinBonus2;
                CanvasController.Ins.PanelClampCoin.GetComponent<Animator>().Play(0, -1, 0);
            }

            if (PlayerPrefs.GetInt(Config.IsVipMember, 0) != 0) {
                yield return new WaitForSeconds(3.0f);
                // Doubles the base roll and adds it again. A VIP with a base of 120 gets 120 + 240
                // = 360 coins, plus any extra roll.
                coinBonus = coinBonus * 2;
                LoadDataPlayer.PlayerData.Coin += coinBonus;
                SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Coins_Drop);
                LoadRefPrefaps.Ins.PrefabsPool.ItemDrop_01.Spawn();
                CanvasController.Ins.PanelClampCoin.GetComponent<ClampCoinController>().TextCoin.text =
                    "VIP MEMBER X2 COIN\n+" + coinBonus;
                CanvasController.Ins.PanelClampCoin.GetComponent<Animator>().Play(0, -1, 0);
            }

            LoadDataPlayer.SaveDataPlayer();
            GameController.Ins.ShowCoinHandle(LoadDataPlayer.PlayerData.Coin);
            // The stamp is written before the final three-second wait, so the next cooldown counts
            // from the reward rather than from when the popup closes.
            PlayerPrefs.SetString(Config.DateTimeGif, DateTime.Now.ToString());
            CountTime = _totalTime;
            yield return new WaitForSeconds(3.0f);
            CanvasController.Ins.PanelClampCoin.gameObject.SetActive(false);
            TextTime.gameObject.SetActive(true);
            _animator.Play("Idle");
            InvokeRepeating("TimeCountDown", 0, 1f);
            _isClaiming = false;
        }
    }
}
