/*
 * Plays the loss screen after a PvP match. OnEnable fills in both players, gives the computer
 * opponent a random display balance of 500 to 999 and starts PanelPlay. After 1.3 s, PanelPlay
 * drains a 200 counter to 0, counts the opponent's balance up by 200 and throws coin effects
 * toward CoinImageTrans. The player's own balance is only shown here and is not changed. BtnOk
 * hides the game scene, reopens matchmaking and clears both UI pools.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PanelPvpLose : MonoBehaviour {
    public Text TextUser1, TextUser2;
    public Image ImgUser1, ImgUser2;
    public Text TextCoinUser1, TextCoinUser2, TextCoinGif;
    public GameObject ButtonOk, CoinGif;
    public Transform CoinImageTrans;
    /// <summary>
    /// Text on the coin pile: it starts at 200 and is tweened down to 0.
    /// </summary>
    private string startCoinGif = "200", endCoinGif = "0";
    private int _coinAi = 0;

    private void OnEnable() {
        // Index 5 is the starting pile frame, and PanelPlay steps down to index 0, so CoinWinPvp
        // needs at least six sprites.
        CoinGif.GetComponent<Image>().sprite = GameController.Ins.CoinWinPvp[5];
        CoinGif.GetComponent<Image>().SetNativeSize();
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.You_Lose, 1);
        TextUser1.text = LoadDataPlayer.PlayerData.NameFacebook;
        TextUser2.text = GameController.Ins.AiName;
        ImgUser1.sprite = GameController.Ins.ImagePlayer;
        ImgUser2.sprite =  GameController.Ins.AiSprite;
        TextCoinGif.text = startCoinGif;
        TextCoinUser1.text = LoadDataPlayer.PlayerData.Coin.ToString();
        _coinAi = Random.Range(500, 1000);
        TextCoinUser2.text = _coinAi.ToString();
        ButtonOk.SetActive(false);
        CoinGif.SetActive(true);
        StartCoroutine(PanelPlay());
    }

    private IEnumerator PanelPlay() {
        yield return new WaitForSeconds(1.3f);
        // Clears every DOTween tween, not only this panel's, before the new text tweens start.
        DOTween.Clear();
        TextCoinGif.DOText(endCoinGif, 2.5f, false, ScrambleMode.Numerals).SetEase(Ease.Linear);
        // The opponent's shown balance rises by the same 200 that the pile counter drains; for
        // example, 730 tweens to 930 over 1.3 s.
        TextCoinUser2.DOText((_coinAi + 200).ToString(), 1.3f, false, ScrambleMode.Numerals).SetEase(Ease.Linear);
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Do_Tien1, 1);
        
        // 12 steps of 0.068 s last about 0.82 s and spawn two coins per step, 24 in all. Odd steps
        // 1 to 9 show pile frames 4 down to 0, and step 11 hides the pile.
        for (int i = 0; i < 12; i++) {
            // coinFx is declared inside the loop, so each OnComplete lambda captures its own coin
            // and despawns that one after its 0.31 s flight.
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
            // Resizes the image to whichever frame is now set.
            CoinGif.GetComponent<Image>().SetNativeSize();
            yield return new WaitForSeconds(0.068f);
        }
        // ButtonOk appears about 2.1 s after the text tweens start (0.82 s of steps plus 1.3 s).
        yield return new WaitForSeconds(1.3f);
        ButtonOk.SetActive(true);
    }

    public void BtnOk() {
        CanvasController.Ins.GameScencePvp.gameObject.SetActive(false);
        CanvasController.Ins.PanelPvp.gameObject.SetActive(true);
        
        // Despawns everything from the PvP UI pool and the shared prefab pool before the next
        // search.
        PathologicalGames.PoolManager.Pools[Config.PoolUiPvp].DespawnAll();
        PrefabsPoolControl.SpawnPool.DespawnAll();
        gameObject.SetActive(false);
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1, 1);
    }
}
