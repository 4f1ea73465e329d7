/*
 * Handles a tap on one knife tile in the shop. The tile's GameObject name is parsed as the knife
 * id, which indexes both the shop table and the player's per-knife progress, so the name must be a
 * number. The previously selected tile gets its lock or open sprite back, and then this tile
 * becomes KnifeSelect. A locked tile shows the unlock button with the requirement for its unlock
 * type. An open tile is equipped, the choice is saved and the home screen's knife image is
 * redrawn.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ButtonKnifeShop : MonoBehaviour {
    public bool IsLook;

    public void OnClick() {
        var shopScence = CanvasController.Ins.ShopScence.GetComponent<ShopScenceController>();
        shopScence.NotEnoughtCoin.SetActive(false);
        shopScence.ImageKnifeShow.sprite = transform.GetChild(0).GetComponent<Image>().sprite;
        shopScence.ImageKnifeShow.SetNativeSize();
        // Must come before KnifeSelect is reassigned below; otherwise the old tile keeps its
        // highlight.
        shopScence.KnifeSelect.GetComponent<Image>().sprite = shopScence.KnifeSelect.IsLook
            ? shopScence.IsLock
            : shopScence.IsOpen;
        shopScence.KnifeSelect = transform.GetComponent<ButtonKnifeShop>();
        var id = Convert.ToInt16(gameObject.name);
        if (IsLook) {
            SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Click_lock_item);
            shopScence.ButtonUnlock.SetActive(true);
            // Re-enabled on every tap, so a disable from a missing video does not carry over to
            // the next knife shown.
            shopScence.ButtonUnlock.GetComponent<Button>().interactable = true;
            if (GameController.Ins.DataShop.DataShop[id].Type == TypeEquip.Check) {
                shopScence.ButtonUnlock.GetComponent<Image>().sprite = shopScence.CountPlayGame;
                // Shows what is still needed: a Number of 10 with a Count of 3 displays 7.
                shopScence.ButtonUnlock.transform.GetChild(0).GetComponent<Text>().text =
                    (GameController.Ins.DataShop.DataShop[id].Number - LoadDataPlayer.PlayerData.DataKnifeShop[id].Count).ToString();
            }
            else if (GameController.Ins.DataShop.DataShop[id].Type == TypeEquip.CountGetPoint) {
                shopScence.ButtonUnlock.GetComponent<Image>().sprite = shopScence.CountGetPoint;
                shopScence.ButtonUnlock.transform.GetChild(0).GetComponent<Text>().text =
                    (GameController.Ins.DataShop.DataShop[id].Number - LoadDataPlayer.PlayerData.DataKnifeShop[id].Count).ToString();
            }
            else if (GameController.Ins.DataShop.DataShop[id].Type == TypeEquip.KillBoss) {
                shopScence.ButtonUnlock.GetComponent<Image>().sprite = shopScence.KillBoss;
                shopScence.ButtonUnlock.transform.GetChild(0).GetComponent<Text>().text =
                    GameController.Ins.DataShop.DataShop[id].NameBoss;
            }
            else if (GameController.Ins.DataShop.DataShop[id].Type == TypeEquip.NumberSellPoint) {
                shopScence.ButtonUnlock.GetComponent<Image>().sprite = shopScence.NumberSellPoint;
                shopScence.ButtonUnlock.transform.GetChild(0).GetComponent<Text>().text =
                    GameController.Ins.DataShop.DataShop[id].Number.ToString();
            }
            else if (GameController.Ins.DataShop.DataShop[id].Type == TypeEquip.WatchVideoAds) {
                shopScence.ButtonUnlock.GetComponent<Image>().sprite = shopScence.WatchVideoAds;
                shopScence.ButtonUnlock.transform.GetChild(0).GetComponent<Text>().text =
                    (GameController.Ins.DataShop.DataShop[id].Number - LoadDataPlayer.PlayerData.DataKnifeShop[id].Count).ToString();

                // With no video ready, the button stays visible but cannot be pressed.
                if (!API.Instance.Unity.IsVideoAvailable())
                    shopScence.ButtonUnlock.GetComponent<Button>().interactable = false;
            }

            GetComponent<Image>().sprite = shopScence.IsSelect;
        }
        else {
            SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.CLick_Unlock_Knife);
            GetComponent<Image>().sprite = shopScence.IsUse;
            shopScence.ButtonUnlock.SetActive(false);
            LoadDataPlayer.PlayerData.IdKnife = id;
            LoadDataPlayer.SaveDataPlayer();
            // Calls Start directly so the home screen reloads its knife sprite from the new
            // IdKnife.
            CanvasController.Ins.HomeScence.GetComponent<HomeScenceController>().Start();
        }
    }
}
