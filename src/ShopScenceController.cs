/*
 * Builds the knife shop grid from saved player data. SetKnifeShop walks fixed id ranges, one range
 * per group transform, and marks each slot as in use, open or locked while rebuilding
 * GameController.Ins.ListIdKnifeActive. ButtonUnlockHandle unlocks the selected slot with coins or
 * counted video watches. ActiveKnife then equips the knife, saves, reruns the home screen's Start
 * and rebuilds the grid. ActivePack reveals a bought pack and opens every knife in it. Each slot's
 * child name holds its knife id, which the unlock and pack code parse back, so SetKnifeShop must
 * have run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopScenceController : MonoBehaviour
{
	public Text TextCoin, TextCountKnifeActive;

	public Image ImageKnifeShow;

	public Sprite IsUse, IsSelect, IsOpen, IsLock;

	public GameObject ButtonUnlock;

	[HideInInspector]
	public ButtonKnifeShop KnifeSelect;

	public GameObject ButtonUserAll;

	public Transform GroupKnifeShopNormal, GroupKnifeShopWatchVideo, GroupKnifeShopCoin, GroupKnifeShopBossNormal, GroupKnifeShopBossChallengesFruits, GroupKnifeShopBossChallengesCan, 
		GroupKnifeShopBossChallengesCake, GroupKnifeShopBossChallengesRubber;

	public List<Transform> ListGroupKnifeShopPack;

	public GameObject NotEnoughtCoin;

	public GameObject BtnWatchVideo;

	/// <summary>
	/// Tallies filled by LoadKnifeShop and zeroed at the end of each SetKnifeShop. _countKnife is
	/// only ever incremented and reset.
	/// </summary>
	private int _countKnifeActive;
	private int _countKnife;


	// FxPack
	public GameObject FxPack0, FxPack1, FxPack2, FxPack3, FxPack4, FxPack5, FxPack6, FxPack7;

	// Hiển thị các sprite tại shop

	public Sprite CountPlayGame, CountDeadTimes, CountGetPoint, NumberSellPoint, WatchVideoAds, KillBoss;

	public Color ChapNormal, ChapCoin, ChapBoss, ChapBossChallenges;

	private void OnEnable()
	{
		NotEnoughtCoin.SetActive(false);

		// A nonzero UserAllKnife value means on. The animator jumps to the end of the matching
		// state.
		int status = PlayerPrefs.GetInt(Config.UserAllKnife, 0);
		if (ButtonUserAll.activeInHierarchy)
		{
			ButtonUserAll.GetComponent<Animator>().Play(status != 0 ? "On" : "Off", 0, 1);
        }

		// With no video ready, the button is hidden and the rest is skipped. Otherwise the button
		// is shown only while CountClickBtnWatchVideo is below 10. At 10 or more, its current
		// active state is left unchanged.
		if (!API.Instance.Unity.IsVideoAvailable())
		{
			BtnWatchVideo.SetActive(false);
			return;
        }

        if (GameController.Ins.CountClickBtnWatchVideo < 10)
        {
			BtnWatchVideo.SetActive(true);
		}
	}

	public void Start()
	{
		SetKnifeShop();
		// IdKnife indexes ListSprite directly, so the equipped id must be a valid sprite index.
		ImageKnifeShow.sprite = GameController.Ins.ListSprite[LoadDataPlayer.PlayerData.IdKnife];
		ImageKnifeShow.SetNativeSize();

		// Each pack is tested by its first knife id, which matches the start ids used in
		// SetKnifeShop. If that knife is open, the pack is shown as bought.
		if (LoadDataPlayer.PlayerData.DataKnifeShop[400].IsKnifeOpen)
		{
			ActivePack(0);
		}
		if (LoadDataPlayer.PlayerData.DataKnifeShop[403].IsKnifeOpen)
		{
			ActivePack(1);
		}
		if (LoadDataPlayer.PlayerData.DataKnifeShop[406].IsKnifeOpen)
		{
			ActivePack(2);
		}
		if (LoadDataPlayer.PlayerData.DataKnifeShop[409].IsKnifeOpen)
		{
			ActivePack(3);
		}
		if (LoadDataPlayer.PlayerData.DataKnifeShop[412].IsKnifeOpen)
		{
			ActivePack(4);
		}
		if (LoadDataPlayer.PlayerData.DataKnifeShop[415].IsKnifeOpen)
		{
			ActivePack(5);
		}
		if (LoadDataPlayer.PlayerData.DataKnifeShop[418].IsKnifeOpen)
		{
			ActivePack(6);
		}
		if (LoadDataPlayer.PlayerData.DataKnifeShop[428].IsKnifeOpen)
		{
			ActivePack(7);
		}
	}
	public void SetKnifeShop()
	{
		// Cleared first because LoadKnifeShop appends every open or equipped id.
		GameController.Ins.ListIdKnifeActive.Clear();

		// The arguments are group, first id, slot count and locked tint. A group's slots get ids
		// startId through startId+count-1; for example, GroupKnifeShopCoin covers 100 to 129. Each
		// group needs at least that many children.
		LoadKnifeShop(GroupKnifeShopNormal, 0, 10, ChapNormal);
		LoadKnifeShop(GroupKnifeShopWatchVideo, 50, 30, ChapNormal);
		LoadKnifeShop(GroupKnifeShopCoin, 100, 30, ChapCoin);
		LoadKnifeShop(GroupKnifeShopBossNormal, 200, 45, ChapBoss);

		LoadKnifeShop(GroupKnifeShopBossChallengesFruits, 300, 5, ChapBossChallenges);
		LoadKnifeShop(GroupKnifeShopBossChallengesCan, 325, 5, ChapBossChallenges);
		LoadKnifeShop(GroupKnifeShopBossChallengesCake, 350, 5, ChapBossChallenges);
		LoadKnifeShop(GroupKnifeShopBossChallengesRubber, 375, 5, ChapBossChallenges);

		// Packs 0 to 5 take three ids each (400 to 417), pack 6 takes ten (418 to 427) and pack 7
		// takes three (428 to 430).
		LoadKnifeShop(ListGroupKnifeShopPack[0], 400, 3, Color.white);
		LoadKnifeShop(ListGroupKnifeShopPack[1], 403, 3, Color.white);
		LoadKnifeShop(ListGroupKnifeShopPack[2], 406, 3, Color.white);
		LoadKnifeShop(ListGroupKnifeShopPack[3], 409, 3, Color.white);
		LoadKnifeShop(ListGroupKnifeShopPack[4], 412, 3, Color.white);
		LoadKnifeShop(ListGroupKnifeShopPack[5], 415, 3, Color.white);
		LoadKnifeShop(ListGroupKnifeShopPack[6], 418, 10, Color.white);
		LoadKnifeShop(ListGroupKnifeShopPack[7], 428, 3, Color.white);

		// With 15 or fewer open knives, a label such as "7/15" is shown. Above 15, the use-all
		// toggle replaces it.
		if(_countKnifeActive <= 15)
        {
			TextCountKnifeActive.text = _countKnifeActive + "/" + 15;
			TextCountKnifeActive.transform.parent.gameObject.SetActive(true);
			ButtonUserAll.SetActive(false);
        }
        else
        {
			ButtonUserAll.SetActive(true);
			TextCountKnifeActive.transform.parent.gameObject.SetActive(false);
		}
		
		// Both counters are read above before this reset, so the next call starts again from zero.
		_countKnife = 0;
		_countKnifeActive = 0;
	}

	private void LoadKnifeShop(Transform trans, int startId, int childCount, Color colorShadow)
	{
		for (int i = 0; i < childCount; i++)
		{
			_countKnife++;
			
			int id = i + startId;
			// The equipped knife is counted as active whatever its IsKnifeOpen value. It becomes
			// KnifeSelect, and the unlock button is hidden.
			if (LoadDataPlayer.PlayerData.IdKnife == id)
			{
				_countKnifeActive++;
				GameController.Ins.ListIdKnifeActive.Add(id);
				trans.GetChild(i).GetComponent<Image>().sprite = IsUse;
				trans.GetChild(i).GetComponent<ButtonKnifeShop>().IsLook = false;
				KnifeSelect = trans.GetChild(i).GetComponent<ButtonKnifeShop>();
				trans.GetChild(i).GetChild(0).GetComponent<Image>().sprite = GameController.Ins.ListSprite[id];
				trans.GetChild(i).GetChild(0).GetComponent<Image>().color = Color.white;
				ButtonUnlock.SetActive(false);
			}
			else
			{
				if (LoadDataPlayer.PlayerData.DataKnifeShop[id].IsKnifeOpen)
				{
					_countKnifeActive++;
					GameController.Ins.ListIdKnifeActive.Add(id);
					trans.GetChild(i).GetComponent<Image>().sprite = IsOpen;
					trans.GetChild(i).GetComponent<ButtonKnifeShop>().IsLook = false;
					trans.GetChild(i).GetChild(0).GetComponent<Image>().sprite = GameController.Ins.ListSprite[id];
					trans.GetChild(i).GetChild(0).GetComponent<Image>().color = Color.white;
				}
				else
				{
					// A locked slot shows the shadow sprite tinted with the group colour.
					trans.GetChild(i).GetComponent<Image>().sprite = IsLock;
					trans.GetChild(i).GetComponent<ButtonKnifeShop>().IsLook = true;
					trans.GetChild(i).GetChild(0).GetComponent<Image>().sprite = GameController.Ins.ListShadowSprite[id];
					trans.GetChild(i).GetChild(0).GetComponent<Image>().color = colorShadow;
				}
			}
			trans.GetChild(i).GetChild(0).GetComponent<Image>().SetNativeSize();
			// The name stores the id as text. ButtonUnlockHandle and ActivePack read it back with
			// Convert.ToInt16, so ids must stay below 32768.
			trans.GetChild(i).gameObject.name = id.ToString();
		}
	}

	public void ButtonBack()
	{
		SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1);
		gameObject.SetActive(false);
		// Returns to the first panel that reports ActivePanelDone: stage done, then challenge
		// done, otherwise home.
		if (CanvasController.Ins.PanelDone.GetComponent<PanelDoneStageController>().ActivePanelDone)
		{
			CanvasController.Ins.PanelDone.gameObject.SetActive(true);
		}
		else if (CanvasController.Ins.PanelDoneChallengs.GetComponent<PanelDoneChallengsController>().ActivePanelDone)
		{
			CanvasController.Ins.PanelDoneChallengs.gameObject.SetActive(true);
		}
		else
		{
			CanvasController.Ins.HomeScence.gameObject.SetActive(true);
		}
	}
	public void ButtonUserAllKnife()
	{
		SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1);
		if (PlayerPrefs.GetInt(Config.UserAllKnife, 0) != 0)
		{
			PlayerPrefs.SetInt(Config.UserAllKnife, 0);
			ButtonUserAll.GetComponent<Animator>().Play("Off");
		}
		else
		{
			PlayerPrefs.SetInt(Config.UserAllKnife, 1);
			ButtonUserAll.GetComponent<Animator>().Play("On");
		}
	}
	public void ButtonUnlockHandle()
	{
		// The id comes from the slot name set in LoadKnifeShop. It indexes both DataShop and
		// DataKnifeShop.
		int id = Convert.ToInt16(KnifeSelect.gameObject.name);
        if (GameController.Ins.DataShop.DataShop[id].Type == TypeEquip.NumberSellPoint)
		{
			SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.CLick_Unlock_Knife);
			// Example: with Number 500 and Coin 620, the coin total drops to 120 and the knife is
			// equipped. The new total is persisted by the SaveDataPlayer call inside ActiveKnife.
			if (LoadDataPlayer.PlayerData.Coin >= GameController.Ins.DataShop.DataShop[id].Number)
			{
				LoadDataPlayer.PlayerData.Coin -= GameController.Ins.DataShop.DataShop[id].Number;
				KnifeSelect.IsLook = false;
				KnifeSelect.GetComponent<Image>().sprite = IsUse;
				KnifeSelect.transform.GetChild(0).GetComponent<Image>().sprite = GameController.Ins.ListSprite[id];
				ButtonUnlock.SetActive(false);
				SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Unclock_Knife);
				ActiveKnife(id);
				GameController.Ins.ShowCoinHandle.Invoke(LoadDataPlayer.PlayerData.Coin);
			}
			else
            {
				// Deactivating first makes the popup restart even when it is already showing.
				NotEnoughtCoin.SetActive(false);
				NotEnoughtCoin.SetActive(true);
			}
		}
		else if (GameController.Ins.DataShop.DataShop[id].Type == TypeEquip.WatchVideoAds)
		{
			SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Video_watch);
			// Each time ShowVideo invokes this callback, Count rises by 1 and the label shows how
			// many watches remain. For example, with Number 3, the label reads 1 after the second
			// watch. When Count reaches Number, the knife unlocks and is equipped.
			API.Instance.ShowVideo(() => {
				LoadDataPlayer.PlayerData.DataKnifeShop[id].Count++;
				ButtonUnlock.transform.GetChild(0).GetComponent<Text>().text = (GameController.Ins.DataShop.DataShop[id].Number - LoadDataPlayer.PlayerData.DataKnifeShop[id].Count).ToString();
				if (LoadDataPlayer.PlayerData.DataKnifeShop[id].Count >= GameController.Ins.DataShop.DataShop[id].Number)
				{
					KnifeSelect.IsLook = false;
					KnifeSelect.GetComponent<Image>().sprite = IsUse;
					KnifeSelect.transform.GetChild(0).GetComponent<Image>().sprite = GameController.Ins.ListSprite[id];
					ButtonUnlock.SetActive(false);
					SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Unclock_Knife);
					ActiveKnife(id);
				}
			});
		}
	}

	public void ActiveKnife(int id)
	{
		ImageKnifeShow.sprite = GameController.Ins.ListSprite[id];
		// The data is updated and saved before the home screen's Start reruns and the grid is
		// rebuilt, so both read the new knife.
		LoadDataPlayer.PlayerData.IdKnife = id;
		LoadDataPlayer.PlayerData.DataKnifeShop[id].IsKnifeOpen = true;
		LoadDataPlayer.SaveDataPlayer();
		CanvasController.Ins.HomeScence.GetComponent<HomeScenceController>().Start();
		SetKnifeShop();
	}
	public void ButtonPack1()
	{
		UnityIap.Instance.ByPack1();
	}
	public void ButtonPack2()
	{
		UnityIap.Instance.ByPack2();
	}
	public void ButtonPack3()
	{
		UnityIap.Instance.ByPack3();
	}
	public void ButtonPack4()
	{
		UnityIap.Instance.ByPack4();
	}
	public void ButtonPack5()
	{
		UnityIap.Instance.ByPack5();
	}
	public void ButtonPack6()
	{
		UnityIap.Instance.ByPack6();
	}
	public void ButtonPack7()
	{
		UnityIap.Instance.ByPack7();
	}
	public void ButtonByVipMember()
	{
		CanvasController.Ins.PanelVipMember.gameObject.SetActive(true);
	}
	public void ActivePack(int packId)
	{
		// Hides the pack's purchase cover and disables its button, then shows each knife slot.
		// Unopened knives are equipped one by one through ActiveKnife, so the last unopened one
		// ends up equipped and the grid is rebuilt after each.
		ListGroupKnifeShopPack[packId].GetComponent<Image>().enabled = false;
		ListGroupKnifeShopPack[packId].GetComponent<Button>().enabled = false;
		for (int i = 0; i < ListGroupKnifeShopPack[packId].childCount; i++)
		{
			ListGroupKnifeShopPack[packId].GetChild(i).gameObject.SetActive(true);
			int id = Convert.ToInt16(ListGroupKnifeShopPack[packId].GetChild(i).gameObject.name);
			if(!LoadDataPlayer.PlayerData.DataKnifeShop[id].IsKnifeOpen)
			{
				SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Unclock_Knife);
				ActiveKnife(id);
			}
		}
		// Each FxPack field matches one pack index. A packId outside 0 to 7 leaves every effect
		// unchanged.
		switch (packId)
		{
			case 0:
				FxPack0.SetActive(false);
				break;
			case 1:
				FxPack1.SetActive(false);
				break;
			case 2:
				FxPack2.SetActive(false);
				break;
			case 3:
				FxPack3.SetActive(false);
				break;
			case 4:
				FxPack4.SetActive(false);
				break;
			case 5:
				FxPack5.SetActive(false);
				break;
			case 6:
				FxPack6.SetActive(false);
				break;
			case 7:
				FxPack7.SetActive(false);
				break;
		}
	}

	public void ButtonWatchVideo()
    {
		API.Instance.ShowVideo(() => {
			// Each finished video gives 50 coins. The button hides after the 10th watch or
			// when no further video is ready.
			LoadDataPlayer.PlayerData.Coin += 50;
			LoadDataPlayer.SaveDataPlayer();
			GameController.Ins.ShowCoinHandle.Invoke(LoadDataPlayer.PlayerData.Coin);
			GameController.Ins.CountClickBtnWatchVideo++;
			if(GameController.Ins.CountClickBtnWatchVideo >= 10 || !API.Instance.Unity.IsVideoAvailable())
            {
				BtnWatchVideo.SetActive(false);
            }
		});
    }
}
