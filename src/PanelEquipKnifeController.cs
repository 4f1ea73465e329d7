/*
 * Steps through the knife ids queued in GameController.Ins.ListEquipIdKnife, showing one unlocked
 * knife sprite at a time. _number is the position in that list and is reset to 0 on each
 * activation, so the list must hold at least one id when the panel is enabled. Close and Equip
 * both move to the next id. After the last one, they clear the list and hide the panel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PanelEquipKnifeController : MonoBehaviour
{
    public Image ImgKnifeUnlock;
    private int _number;
    private void OnEnable()
    {
        _number = 0;
        CanvasController.Ins.PanelEquipKnife.GetComponent<PanelEquipKnifeController>().SetDataPanelEquip(GameController.Ins.ListEquipIdKnife[_number]);
    }

    public void ButtonClose()
    {
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1, 1f);
        // Close still marks the knife as open and saves, so skipping the equip keeps the knife
        // unlocked.
        LoadDataPlayer.PlayerData.DataKnifeShop[GameController.Ins.ListEquipIdKnife[_number]].IsKnifeOpen = true;
        LoadDataPlayer.SaveDataPlayer();
        _number++;
        if (GameController.Ins.ListEquipIdKnife.Count > _number)
        {
            CanvasController.Ins.PanelEquipKnife.GetComponent<PanelEquipKnifeController>().SetDataPanelEquip(GameController.Ins.ListEquipIdKnife[_number]);
        }
        else
        {
            GameController.Ins.ListEquipIdKnife.Clear();
            this.gameObject.SetActive(false);
        }
    }

    public void ButtonEquip()
    {
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1, 1f);
        // Equip passes the id to the shop's ActiveKnife and saves nothing here.
        CanvasController.Ins.ShopScence.GetComponent<ShopScenceController>().ActiveKnife(GameController.Ins.ListEquipIdKnife[_number]);
        _number++;
        if (GameController.Ins.ListEquipIdKnife.Count > _number)
        {
            CanvasController.Ins.PanelEquipKnife.GetComponent<PanelEquipKnifeController>().SetDataPanelEquip(GameController.Ins.ListEquipIdKnife[_number]);
        }
        else
        {
            GameController.Ins.ListEquipIdKnife.Clear();
            this.gameObject.SetActive(false);
        }
    }

    public void SetDataPanelEquip(int idKnife)
    {
        // idKnife indexes ListSprite directly, so the sprite order must match the knife ids.
        ImgKnifeUnlock.sprite = GameController.Ins.ListSprite[idKnife];
    }

}
