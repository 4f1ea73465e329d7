/*
 * Resets the game from an interrupted PvP match to a fresh PvP panel. It stops sounds, hides the
 * PvP game and both result panels, despawns everything in the PvP UI pool and the shared spawn
 * pool, and then closes itself.
 */
using PathologicalGames;
using UnityEngine;

public class PanelNotConnected : MonoBehaviour
{
    public void ButtonOkNotConnect()
    {
        SoundController.StopSoundEffect();
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1, 1f);
        CanvasController.Ins.GameScencePvp.gameObject.SetActive(false);
        // Turning PanelPvp off and then on makes it go through activation again, even if it was
        // already showing.
        CanvasController.Ins.PanelPvp.gameObject.SetActive(false);
        CanvasController.Ins.PanelPvp.gameObject.SetActive(true);
        CanvasController.Ins.PanelPvpLose.gameObject.SetActive(false);
        CanvasController.Ins.PanelPvpWin.gameObject.SetActive(false);
        PoolManager.Pools[Config.PoolUiPvp].DespawnAll();
        PrefabsPoolControl.SpawnPool.DespawnAll();
        this.gameObject.SetActive(false);
    }
}
