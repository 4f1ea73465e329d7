/*
 * Shows and upgrades the player's four power-up percentages. OnEnable rebuilds the whole view from
 * saved player data: which slots LevelPowerUp unlocks, the current and next percentages, and the
 * XP bar. ButtonUpgrade charges 310 coins and starts RandomPowerUpdate. That coroutine first
 * raises one randomly picked percentage and saves it, then moves a highlight across the slots and
 * finally calls OnEnable to refresh the labels. Four description buttons fill one shared
 * description panel with a single power-up's current value.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PanelPowerUp : MonoBehaviour
{
    public Text TextCoin;
    public Text TextLevelPowerUp;
    public Text TextPercentSecondChance;
    public Text TextPercentExtraContinued;
    public Text TextPercentMoreCoinFreeGift;
    public Text TextPercentDoubleXp;
    public Text LevelUpgradeSecondChance;
    public Text LevelUpgradeExtraContinued;
    public Text LevelUpgradeMoreCoinFreeGift;
    public Text LevelUpgradeDoubleXp;
    public Text TextPercentSecondChanceNext;
    public Text TextPercentExtraContinuedNext;
    public Text TextPercentMoreCoinFreeGiftNext;
    public Text TextPercentDoubleXpNext;
    public Image ImgLevelBar;
    public GameObject PowerUpLock1;
    public GameObject PowerUpLock2;
    public GameObject PowerUpLock3;
    public GameObject PowerUpLock4;
    public GameObject PowerUp1;
    public GameObject PowerUp2;
    public GameObject PowerUp3;
    public GameObject PowerUp4;
    public System.Collections.Generic.List<Transform> ListPower;
    public Transform FxRandom;
    public GameObject ButtonUpGrade;
    public GameObject ButtonLock;
    public GameObject NotEnoughCoin;
    public GameObject PanelDescription;
    public Text TxtLogo;
    public Text TxtDes;
    public Sprite IconPow1;
    public Sprite IconPow2;
    public Sprite IconPow3;
    public Sprite IconPow4;
    public Image IconDes;

    private void OnEnable()
    {
        FxRandom.gameObject.SetActive(false);
        int levelPowerUp = LoadDataPlayer.PlayerData.LevelPowerUp;

        ButtonLock.SetActive(true);
        ButtonUpGrade.SetActive(false);
        // A roll cut short by Back never enabled the button again, so each opening does.
        ButtonUpGrade.GetComponent<Button>().interactable = true;
        // Slots unlock with LevelPowerUp. Level 2 shows the first power-up, 3 the first two, 4 the
        // first three, and 5 or more shows all four plus the upgrade button. Below 2, everything
        // stays locked.
        if (levelPowerUp >= 5)
        {
            ButtonLock.SetActive(false);
            ButtonUpGrade.SetActive(true);
            PowerUpLock1.gameObject.SetActive(false);
            PowerUpLock2.gameObject.SetActive(false);
            PowerUpLock3.gameObject.SetActive(false);
            PowerUpLock4.gameObject.SetActive(false);
            PowerUp1.gameObject.SetActive(true);
            PowerUp2.gameObject.SetActive(true);
            PowerUp3.gameObject.SetActive(true);
            PowerUp4.gameObject.SetActive(true);
        }
        else if (levelPowerUp >= 4)
        {
            PowerUpLock1.gameObject.SetActive(false);
            PowerUpLock2.gameObject.SetActive(false);
            PowerUpLock3.gameObject.SetActive(false);
            PowerUpLock4.gameObject.SetActive(true);
            PowerUp1.gameObject.SetActive(true);
            PowerUp2.gameObject.SetActive(true);
            PowerUp3.gameObject.SetActive(true);
            PowerUp4.gameObject.SetActive(false);
        }
        else if (levelPowerUp >= 3)
        {
            PowerUpLock1.gameObject.SetActive(false);
            PowerUpLock2.gameObject.SetActive(false);
            PowerUpLock3.gameObject.SetActive(true);
            PowerUpLock4.gameObject.SetActive(true);
            PowerUp1.gameObject.SetActive(true);
            PowerUp2.gameObject.SetActive(true);
            PowerUp3.gameObject.SetActive(false);
            PowerUp4.gameObject.SetActive(false);
        }
        else if (levelPowerUp >= 2)
        {
            PowerUpLock1.gameObject.SetActive(false);
            PowerUpLock2.gameObject.SetActive(true);
            PowerUpLock3.gameObject.SetActive(true);
            PowerUpLock4.gameObject.SetActive(true);
            PowerUp1.gameObject.SetActive(true);
            PowerUp2.gameObject.SetActive(false);
            PowerUp3.gameObject.SetActive(false);
            PowerUp4.gameObject.SetActive(false);
        }
        else
        {
            PowerUpLock1.gameObject.SetActive(true);
            PowerUpLock2.gameObject.SetActive(true);
            PowerUpLock3.gameObject.SetActive(true);
            PowerUpLock4.gameObject.SetActive(true);
            PowerUp1.gameObject.SetActive(false);
            PowerUp2.gameObject.SetActive(false);
            PowerUp3.gameObject.SetActive(false);
            PowerUp4.gameObject.SetActive(false);
        }

        TextLevelPowerUp.text =  "Lv" + levelPowerUp;
        TextPercentSecondChance.text = LoadDataPlayer.PlayerData.PercentSecondChance + "% Second chance";
        TextPercentExtraContinued.text = LoadDataPlayer.PlayerData.PercentExtraContinued + "% Extra continued";
        TextPercentMoreCoinFreeGift.text = LoadDataPlayer.PlayerData.PercentMoreCoinFreeGift + "% More coins in free gift";
        TextPercentDoubleXp.text = LoadDataPlayer.PlayerData.PercentDoubleXp + "% For double XP";

        // FULL appears as soon as one more step would reach 100, not only at 100. With
        // PercentSecondChance at 98, 98 + 2 = 100, so FULL is shown.
        if (LoadDataPlayer.PlayerData.PercentSecondChance + 2 >= 100)
        {
            TextPercentSecondChanceNext.text = "FULL";
            LevelUpgradeSecondChance.gameObject.SetActive(false);
        }
        else
        {
            // Left-to-right evaluation adds the step before appending "%", so 40 gives "42%", not
            // "402%".
            TextPercentSecondChanceNext.text = LoadDataPlayer.PlayerData.PercentSecondChance + 2 + "%";
            LevelUpgradeSecondChance.text = "Lv " + LoadDataPlayer.PlayerData.LevelUpgradeSecondChance;

        }

        // Extra continued and more coins move in steps of 5, while second chance and double XP
        // move in steps of 2, the same steps RandomPowerUpdate applies.
        if (LoadDataPlayer.PlayerData.PercentExtraContinued + 5 >= 100)
        {
            TextPercentExtraContinuedNext.text = "FULL";
            LevelUpgradeExtraContinued.gameObject.SetActive(false);
        }
        else
        {
            TextPercentExtraContinuedNext.text = LoadDataPlayer.PlayerData.PercentExtraContinued + 5 + "%";
            LevelUpgradeExtraContinued.text = "Lv " + LoadDataPlayer.PlayerData.LevelUpgradeExtraContinued;
        }

        if (LoadDataPlayer.PlayerData.PercentMoreCoinFreeGift + 5 >= 100)
        {
            TextPercentMoreCoinFreeGiftNext.text = "FULL";
            LevelUpgradeMoreCoinFreeGift.gameObject.SetActive(false);
        }
        else
        {
            TextPercentMoreCoinFreeGiftNext.text = LoadDataPlayer.PlayerData.PercentMoreCoinFreeGift + 5 + "%";
            LevelUpgradeMoreCoinFreeGift.text = "Lv " + LoadDataPlayer.PlayerData.LevelUpgradeMoreCoinFreeGift;
        }
        

        if (LoadDataPlayer.PlayerData.PercentDoubleXp + 2 >= 100)
        {
            TextPercentDoubleXpNext.text = "FULL";
            LevelUpgradeDoubleXp.gameObject.SetActive(false);
        }
        else
        {
            TextPercentDoubleXpNext.text = LoadDataPlayer.PlayerData.PercentDoubleXp + 2 + "%";
            LevelUpgradeDoubleXp.text = "Lv " + LoadDataPlayer.PlayerData.LevelUpgradeDoubleXp;
        }
       
        // XpPowerUp is read on a 0–100 scale, so 45 fills the bar to 0.45.
        ImgLevelBar.fillAmount = LoadDataPlayer.PlayerData.XpPowerUp / 100f;
        NotEnoughCoin.SetActive(false);
    }

    public void ButtonBack()
    {
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1, 1f);
        this.gameObject.SetActive(false);
    }

    public void ButtonUpgrade()
    {
        
        // A roll costs a fixed 310 coins, and the coins are taken and saved before the roll
        // starts.
        if (LoadDataPlayer.PlayerData.Coin >= 310)
        {
            LoadDataPlayer.PlayerData.Coin -= 310;
            LoadDataPlayer.SaveDataPlayer();
            GameController.Ins.ShowCoinHandle(LoadDataPlayer.PlayerData.Coin);
            StartCoroutine(RandomPowerUpdate());
            // The button stays disabled until the roll animation ends or the panel opens again,
            // which blocks paying for a second roll meanwhile.
            ButtonUpGrade.GetComponent<Button>().interactable = false;
        }
        else
        {
            // Turning the warning off first makes it go through activation again even when it is
            // already visible.
            NotEnoughCoin.SetActive(false);
            NotEnoughCoin.SetActive(true);
        }
    }

    private IEnumerator RandomPowerUpdate()
    {
        FxRandom.gameObject.SetActive(true);
        // Random.Range with ints excludes the upper bound, so rd is 20 to 31. Those twelve values
        // split three per remainder mod 4, which gives each power-up an equal 1-in-4 chance.
        int rd = Random.Range(20, 32);
        // Remainder 1 raises second chance, 2 raises extra continued, 3 raises more coins and 0
        // raises double XP. Each result is capped at 100.
        if (rd % 4 == 1)
        {
            LoadDataPlayer.PlayerData.PercentSecondChance += 2;
            if (LoadDataPlayer.PlayerData.PercentSecondChance >= 100)
            {
                LoadDataPlayer.PlayerData.PercentSecondChance = 100;
            }
        }
        else if (rd % 4 == 2)
        {
            LoadDataPlayer.PlayerData.PercentExtraContinued += 5;
            if (LoadDataPlayer.PlayerData.PercentExtraContinued >= 100)
            {
                LoadDataPlayer.PlayerData.PercentExtraContinued = 100;
            }
        }
        else if (rd % 4 == 3)
        {
            LoadDataPlayer.PlayerData.PercentMoreCoinFreeGift += 5;
            if (LoadDataPlayer.PlayerData.PercentMoreCoinFreeGift >= 100)
            {
                LoadDataPlayer.PlayerData.PercentMoreCoinFreeGift = 100;
            }
        }
        else if (rd % 4 == 0)
        {
            LoadDataPlayer.PlayerData.PercentDoubleXp += 2;
            if (LoadDataPlayer.PlayerData.PercentDoubleXp >= 100)
            {
                LoadDataPlayer.PlayerData.PercentDoubleXp = 100;
            }

        }
        // The new value is saved before any animation, so closing the panel during the roll still
        // keeps the upgrade.
        LoadDataPlayer.SaveDataPlayer();

        int id = 0;
        // The highlight makes rd steps in all. The first 15 steps last 0.1 s each and cycle
        // through ListPower indexes 0 to 3.
        for (int i = 0; i < 15; i++)
        {
            SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Random_Powerup, 1f);
            id = i % 4;
            FxRandom.position = ListPower[id].position;
            yield return new WaitForSeconds(0.1f);
        }
        // Steps 15 to rd − 1 slow down by 0.005 s each: 0.175 s at step 15, 0.25 s at step 30. The
        // last step is rd − 1, so the highlight stops on ListPower[(rd − 1) % 4]. For rd = 21,
        // second chance was raised and the highlight ends on 20 % 4 = 0. Likewise, remainders 2, 3
        // and 0 end on indexes 1, 2 and 3.
        for (int i = 15; i < rd; i++)
        {
            SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Random_Powerup, 1f);
            id = i % 4;
            FxRandom.position = ListPower[id].position;
            yield return new WaitForSeconds(0.1f + i * 0.005f);
        }
        ButtonUpGrade.GetComponent<Button>().interactable = true;
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Up_Graderandom_Powerup, 1f);
        // The upgrade effect spawns at the slot where the highlight stopped.
        PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool.Stroke_upgrade, ListPower[id].position, Quaternion.identity);
        // Running OnEnable again redraws every label with the new percentage and hides FxRandom.
        OnEnable();
    }

    /// <summary>
    /// Each description button opens the shared panel with its own title, current percentage and
    /// icon. ClosePanelDescription hides it again.
    /// </summary>
    public void ButtonSecondChance()
    {
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1, 1f);
        PanelDescription.SetActive(true);
        TxtLogo.text = "Second chance";
        TxtDes.text = "You have " + LoadDataPlayer.PlayerData.PercentSecondChance + "% chance to get it back if you miss the knife!";
        IconDes.sprite = IconPow1;
    }

    public void ButtonExtraContinued()
    {
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1, 1f);
        PanelDescription.SetActive(true);
        TxtLogo.text = "Extra continued";
        TxtDes.text = "You have " + LoadDataPlayer.PlayerData.PercentExtraContinued + "% chance for one more continue!";
        IconDes.sprite = IconPow2;
    }

    public void ButtonMoreCoinFreeGift()
    {
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1, 1f);
        PanelDescription.SetActive(true);
        TxtLogo.text = "More coins in free gift";
        TxtDes.text = "You have " + LoadDataPlayer.PlayerData.PercentMoreCoinFreeGift + "% when collecting a gift, you will get extra coin!";
        IconDes.sprite = IconPow3;
    }

    public void ButtonDoubleXp()
    {
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1, 1f);
        PanelDescription.SetActive(true);
        TxtLogo.text = "Double XP";
        TxtDes.text = "You have " + LoadDataPlayer.PlayerData.PercentDoubleXp + "%  double XP after defeating a boss!";
        IconDes.sprite = IconPow4;
    }

    public void ClosePanelDescription()
    {
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1, 1f);
        PanelDescription.SetActive(false);
    }
}
