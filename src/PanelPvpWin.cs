/*
 * Plays the win screen after a PvP match and pays the prize. OnEnable fills in both players, shows
 * a random opponent balance of 500 to 999 and starts PanelPlay. PanelPlay adds 200 coins, saves
 * and reports the new balance, and plays the win sound and effect. After 1.3 s it drains the 200
 * counter on the coin pile while the player's balance counts up and 24 coin effects fly to
 * CoinImageTrans. BtnOk returns to the matchmaking panel and clears both pools.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PanelPvpWin : MonoBehaviour {
    public Text TextUser1, TextUser2;
    public Image ImgUser1, ImgUser2;
    public Text TextCoinUser1, TextCoinUser2, TextCoinGif;
    public GameObject ButtonOk, CoinGif;
    public Transform CoinImageTrans;
    /// <summary>
    /// Start and end text of the coin-pile counter; 200 equals the prize added in PanelPlay.
    /// </summary>
    private string startCoinGif = "200", endCoinGif = "0";
    
    private void OnEnable() {
        CoinGif.GetComponent<Image>().sprite = GameController.Ins.CoinWinPvp[5];
        CoinGif.GetComponent<Image>().SetNativeSize();
        TextUser1.text = LoadDataPlayer.PlayerData.NameFacebook;
        TextUser2.text = GameController.Ins.AiName;
        ImgUser1.sprite =  GameController.Ins.ImagePlayer;
        ImgUser2.sprite =  GameController.Ins.AiSprite;
        TextCoinGif.text = startCoinGif;
        // This is set before StartCoroutine, so it shows the balance before the prize; with 450
        // coins it reads 450 and later tweens to 650.
        TextCoinUser1.text =  LoadDataPlayer.PlayerData.Coin.ToString();
        TextCoinUser2.text = Random.Range(500, 1000).ToString();
        ButtonOk.SetActive(false);
        CoinGif.SetActive(true);
        StartCoroutine(PanelPlay());
    }

    private IEnumerator PanelPlay() {
        // The prize is saved and reported immediately, before any animation runs.
        LoadDataPlayer.PlayerData.Coin += 200;
        LoadDataPlayer.SaveDataPlayer();
        GameController.Ins.ShowCoinHandle.Invoke(LoadDataPlayer.PlayerData.Coin);
        
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.You_Win, 1);
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Phao_hoa1, 1);
        // Spawned at the panel's own position in the shared prefab pool, so BtnOk's DespawnAll on
        // that pool returns it together with the coins.
        PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool.FxWinPvp, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(1.3f);
        // Kills all running DOTween tweens globally so the counters start from a clean state.
        DOTween.Clear();
        TextCoinGif.DOText(endCoinGif, 2.5f, false, ScrambleMode.Numerals).SetEase(Ease.Linear);
        // Tweens toward the already-increased balance, so the counter ends exactly 200 above the
        // value shown on enable.
        TextCoinUser1.DOText(LoadDataPlayer.PlayerData.Coin.ToString(), 1.3f, false, ScrambleMode.Numerals).SetEase(Ease.Linear);
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Do_Tien1, 1);
        
        // Same schedule as the loss screen: 12 steps of 0.068 s, two coins per step, pile frames 4
        // to 0 on odd steps, and the pile hidden at step 11.
        for (int i = 0; i < 12; i++) {
            // Each iteration has its own coinFx variable, so each completion callback despawns the
            // coin it moved.
            var coinFx = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool.CoinFx, CanvasController.Ins.transform);
            coinFx.position = CoinGif.transform.position + Vector3.left * Random.Range(0f, 1f);
            coinFx.DOMove(CoinImageTrans.position, 0.31f).OnComplete(() => {
                PrefabsPoolControl.SpawnPool.Despawn(coinFx);
            });
            
            var coinFxClone = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool.CoinFx, CanvasController.Ins.transform);
            coinFxClone.position = CoinGif.transform.position + Vector3.right * Random.Range(0f, 1f);
            coinFxClone.DOMove(CoinImageTrans.position, 0.31f).OnComplete(() => {
                PrefabsPoolControl.SpawnPool.Despawn(coinFxClone);
            });
            
            if (i == 1) {
                CoinGif.GetComponent<Image>().sprite = GameController.Ins.CoinWinPvp[4];
            } else if (i == 3) {
                CoinGif.GetComponent<Image>().sprite = GameController.Ins.CoinWinPvp[3];
            } else if (i == 5) {
                CoinGif.GetComponent<Image>().sprite = GameController.Ins.CoinWinPvp[2];
            } else if (i == 7) {
                CoinGif.GetComponent<Image>().sprite = GameController.Ins.CoinWinPvp[1];
            } else if (i == 9) {
                CoinGif.GetComponent<Image>().sprite = GameController.Ins.CoinWinPvp[0];
            } else if (i == 11) {
                CoinGif.SetActive(false);
            }
            CoinGif.GetComponent<Image>().SetNativeSize();
            yield return new WaitForSeconds(0.068f);
        }
        yield return new WaitForSeconds(1.3f);
        // Shown about 2.1 s after the counters start tweening.
        ButtonOk.SetActive(true);
    }
    
    /// <summary>
    /// Turns off the game scene, reopens matchmaking and empties both pools, including the win
    /// effect.
    /// </summary>
    public void BtnOk() {
        CanvasController.Ins.GameScencePvp.gameObject.SetActive(false);
        CanvasController.Ins.PanelPvp.gameObject.SetActive(true);
        
        PathologicalGames.PoolManager.Pools[Config.PoolUiPvp].DespawnAll();
        PrefabsPoolControl.SpawnPool.DespawnAll();
        gameObject.SetActive(false);
        
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1, 1);
    }
}
