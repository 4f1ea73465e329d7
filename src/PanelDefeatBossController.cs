/*
 * Rewards a boss defeat with power-up XP and animates the level bar. It may grant the same XP a
 * second time as double XP. It then either shows an unlocked or upgraded power and waits for
 * ButtonOk, or loads the next stage by itself. Progress lives in LoadDataPlayer.PlayerData, where
 * a level takes 100 XP. ImgLevelBarFollow is set straight to the new fill, and ImgLevelBar is
 * tweened toward it. ExpPowerUp sets _isShowPowerUpgraded and the panel contents, and LoadStage
 * reads them afterward.
 */
using System.Collections;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class PanelDefeatBossController : MonoBehaviour
{
    public SkeletonGraphic SkeletonGraphic;
    public Transform ImageDefeatBossToGain, ImageLevelTab;

    public Image ImgLevelBar, ImgLevelBarFollow;
    public Text TextLevel;
    public GameObject PanelUpgraded, PanelDoubleXp;
    public Image ImageIcon;
    public Text TextDesPowerUpgraded;

    public Sprite SpriteSecondChange;
    public Sprite SpriteExtraContinue;
    public Sprite SpriteMoreCoinFree;
    public Sprite SpriteDoubleXp;

    const string SecondChange1 = "You have 5% chance to get it back if you Miss " +
                                 "the knife";

    const string SecondChange2 = "+ 2% chance to get it back if you miss " +
                                 "the knife";

    const string ExtraContinue1 = "You  have 10% chance for one more continue";
    const string ExtraContinue2 = "+5% chance for one more continue";
    const string MoreCoinFree1 = "When collecting a gift, you will get 10% extra coin!";
    const string MoreCoinFree2 = "+5% When collecting a gift, you will get extra coin!";
    const string DoubleXp1 = "You have  5% chance for double XP!";
    const string DoubleXp2 = "+2% double XP!";

    private bool _isShowPowerUpgraded;

    private void OnEnable()
    {
        // Resets the flag here, since only ExpPowerUp sets it during this showing.
        _isShowPowerUpgraded = false;
        PanelUpgraded.SetActive(false);
        PanelDoubleXp.SetActive(false);

        // The level text and main bar take the values from before the XP is added; the new level
        // appears only when the bar tween wraps.
        TextLevel.text = "Lv" + LoadDataPlayer.PlayerData.LevelPowerUp;
        ImgLevelBar.fillAmount = LoadDataPlayer.PlayerData.XpPowerUp / 100f;
        ExpPowerUp(GameController.Ins.ExpBoss);
        ImgLevelBarFollow.fillAmount = LoadDataPlayer.PlayerData.XpPowerUp / 100f;
        ImageDefeatBossToGain.localScale = Vector3.zero;
        ImageLevelTab.localScale = Vector3.zero;
        // Stops tweens left over from an earlier showing before scaling from zero again.
        ImageDefeatBossToGain.DOKill();
        ImageLevelTab.DOKill();
        ImageDefeatBossToGain.DOScale(Vector3.one, 0.3f);
        // LoadStage starts only after the level tab has finished scaling in.
        ImageLevelTab.DOScale(Vector3.one, 0.4f).OnComplete(() =>
        {
            StartCoroutine(LoadStage());
        });
    }

    IEnumerator LoadStage()
    {
        // A target below the current fill means the XP wrapped past a level. For example, 80 XP
        // plus 30 gives 10 XP at the next level: the bar fills to 1, resets to 0, then grows to
        // 0.1. The coroutine does not wait for these tweens.
        if (ImgLevelBarFollow.fillAmount < ImgLevelBar.fillAmount)
        {
            DOTween.To(() => ImgLevelBar.fillAmount, x => ImgLevelBar.fillAmount = x, 1,
                .31f).OnComplete(() =>
            {
                TextLevel.text = "Lv" + LoadDataPlayer.PlayerData.LevelPowerUp;
                ImgLevelBar.fillAmount = 0;
                DOTween.To(() => ImgLevelBar.fillAmount, x => ImgLevelBar.fillAmount = x,
                    ImgLevelBarFollow.fillAmount, .31f).SetDelay(.31f);
            });
        }
        else
        {
            DOTween.To(() => ImgLevelBar.fillAmount, x => ImgLevelBar.fillAmount = x, ImgLevelBarFollow.fillAmount,
                .31f).SetDelay(.31f);
        }

        // Random.Range on ints returns 0 to 99, so PercentDoubleXp 5 gives a 5 percent chance and
        // 100 always triggers.
        if (Random.Range(0, 100) < LoadDataPlayer.PlayerData.PercentDoubleXp)
        {
            yield return new WaitForSeconds(1.3f);
            SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Double_xp, 1);
            PanelDoubleXp.SetActive(true);
            PanelDoubleXp.transform.DOKill();
            PanelDoubleXp.transform.localScale = Vector3.zero;
            PanelDoubleXp.transform.DOScale(Vector3.one, .31f).SetEase(Ease.OutBack);
            // The second grant can cause its own level-up, which overwrites the icon and text set
            // by the first.
            ExpPowerUp(GameController.Ins.ExpBoss);
            ImgLevelBarFollow.fillAmount = LoadDataPlayer.PlayerData.XpPowerUp / 100f;
            yield return new WaitForSeconds(.62f);

            if (ImgLevelBarFollow.fillAmount < ImgLevelBar.fillAmount)
            {
                DOTween.To(() => ImgLevelBar.fillAmount, x => ImgLevelBar.fillAmount = x, 1f,
                    .31f).OnComplete(() =>
                {
                    TextLevel.text = "Lv" + LoadDataPlayer.PlayerData.LevelPowerUp;
                    ImgLevelBar.fillAmount = 0;
                    DOTween.To(() => ImgLevelBar.fillAmount, x => ImgLevelBar.fillAmount = x,
                        ImgLevelBarFollow.fillAmount, .31f).SetDelay(.31f);
                });
            }
            else
            {
                DOTween.To(() => ImgLevelBar.fillAmount, x => ImgLevelBar.fillAmount = x, ImgLevelBarFollow.fillAmount,
                    .31f).SetDelay(.31f);
            }

            yield return new WaitForSeconds(2.31f);
        }

        // True if either grant unlocked or upgraded a power.
        if (_isShowPowerUpgraded)
        {
            yield return new WaitForSeconds(.68f);


            SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Power_up_unlocked, 1);
            // Swaps the double XP panel for the upgrade panel, and progress then waits for
            // ButtonOk.
            PanelDoubleXp.SetActive(false);
            PanelUpgraded.SetActive(true);
            PanelUpgraded.transform.DOKill();
            PanelUpgraded.transform.localScale = Vector3.zero;
            PanelUpgraded.transform.DOScale(Vector3.one, .31f).SetEase(Ease.OutBack);
        }
        else
        {
            // With nothing to show, the panel closes itself and loads the next stage.
            yield return new WaitForSeconds(1.5f);
            gameObject.SetActive(false);
            GameController.Ins.LoadStage();
        }
    }

    /// <summary>
    /// Handles at most one level per call, since it subtracts 100 only once. Levels 2 to 5 unlock
    /// the four powers in turn and schedule their first upgrades at 6, 7, 8 and 9. Each power then
    /// upgrades every 5 levels, so level 10 upgrades nothing (next are 11 to 14). An upgrade that
    /// reaches the 100 cap hides the panel, but its schedule still advances. Data is saved on every
    /// call, even without a level-up.
    /// </summary>
    void ExpPowerUp(int exp)
    {
        LoadDataPlayer.PlayerData.XpPowerUp += exp;
        if (LoadDataPlayer.PlayerData.XpPowerUp >= 100)
        {
            LoadDataPlayer.PlayerData.XpPowerUp -= 100;
            LoadDataPlayer.PlayerData.LevelPowerUp += 1;
            if (LoadDataPlayer.PlayerData.LevelPowerUp == 2)
            {
                _isShowPowerUpgraded = true;
                LoadDataPlayer.PlayerData.PercentSecondChance = 5;
                LoadDataPlayer.PlayerData.LevelUpgradeSecondChance = 6;
                ImageIcon.sprite = SpriteSecondChange;
                TextDesPowerUpgraded.text = SecondChange1;
            }
            else if (LoadDataPlayer.PlayerData.LevelPowerUp == 3)
            {
                _isShowPowerUpgraded = true;
                LoadDataPlayer.PlayerData.PercentExtraContinued = 10;
                LoadDataPlayer.PlayerData.LevelUpgradeExtraContinued = 7;
                ImageIcon.sprite = SpriteExtraContinue;
                TextDesPowerUpgraded.text = ExtraContinue1;
            }
            else if (LoadDataPlayer.PlayerData.LevelPowerUp == 4)
            {
                _isShowPowerUpgraded = true;
                LoadDataPlayer.PlayerData.PercentMoreCoinFreeGift = 10;
                LoadDataPlayer.PlayerData.LevelUpgradeMoreCoinFreeGift = 8;
                ImageIcon.sprite = SpriteMoreCoinFree;
                TextDesPowerUpgraded.text = MoreCoinFree1;
            }
            else if (LoadDataPlayer.PlayerData.LevelPowerUp == 5)
            {
                _isShowPowerUpgraded = true;
                LoadDataPlayer.PlayerData.PercentDoubleXp = 5;
                LoadDataPlayer.PlayerData.LevelUpgradeDoubleXp = 9;
                ImageIcon.sprite = SpriteDoubleXp;
                TextDesPowerUpgraded.text = DoubleXp1;
            }
            else if (LoadDataPlayer.PlayerData.LevelPowerUp == LoadDataPlayer.PlayerData.LevelUpgradeSecondChance)
            {
                _isShowPowerUpgraded = true;
                LoadDataPlayer.PlayerData.PercentSecondChance += 2;
                if (LoadDataPlayer.PlayerData.PercentSecondChance >= 100)
                {
                    LoadDataPlayer.PlayerData.PercentSecondChance = 100;
                    _isShowPowerUpgraded = false;
                }

                LoadDataPlayer.PlayerData.LevelUpgradeSecondChance += 5;
                ImageIcon.sprite = SpriteSecondChange;
                TextDesPowerUpgraded.text = SecondChange2;
            }
            else if (LoadDataPlayer.PlayerData.LevelPowerUp == LoadDataPlayer.PlayerData.LevelUpgradeExtraContinued)
            {
                _isShowPowerUpgraded = true;
                LoadDataPlayer.PlayerData.PercentExtraContinued += 5;
                if (LoadDataPlayer.PlayerData.PercentExtraContinued >= 100)
                {
                    LoadDataPlayer.PlayerData.PercentExtraContinued = 100;
                    _isShowPowerUpgraded = false;
                }

                LoadDataPlayer.PlayerData.LevelUpgradeExtraContinued += 5;
                ImageIcon.sprite = SpriteExtraContinue;
                TextDesPowerUpgraded.text = ExtraContinue2;
            }
            else if (LoadDataPlayer.PlayerData.LevelPowerUp ==
                     LoadDataPlayer.PlayerData.LevelUpgradeMoreCoinFreeGift)
            {
                _isShowPowerUpgraded = true;
                LoadDataPlayer.PlayerData.PercentMoreCoinFreeGift += 5;
                if (LoadDataPlayer.PlayerData.PercentMoreCoinFreeGift >= 100)
                {
                    LoadDataPlayer.PlayerData.PercentMoreCoinFreeGift = 100;
                    _isShowPowerUpgraded = false;
                }

                LoadDataPlayer.PlayerData.LevelUpgradeMoreCoinFreeGift += 5;
                ImageIcon.sprite = SpriteMoreCoinFree;
                TextDesPowerUpgraded.text = MoreCoinFree2;
            }
            else if (LoadDataPlayer.PlayerData.LevelPowerUp == LoadDataPlayer.PlayerData.LevelUpgradeDoubleXp)
            {
                _isShowPowerUpgraded = true;
                LoadDataPlayer.PlayerData.PercentDoubleXp += 2;
                if (LoadDataPlayer.PlayerData.PercentDoubleXp >= 100)
                {
                    LoadDataPlayer.PlayerData.PercentDoubleXp = 100;
                    _isShowPowerUpgraded = false;
                }

                LoadDataPlayer.PlayerData.LevelUpgradeDoubleXp += 5;
                ImageIcon.sprite = SpriteDoubleXp;
                TextDesPowerUpgraded.text = DoubleXp2;
            }
        }

        LoadDataPlayer.SaveDataPlayer();
    }

    /// <summary>
    /// Called from the upgrade panel; it closes this panel and loads the next stage, like the
    /// no-upgrade path.
    /// </summary>
    public void ButtonOk()
    {
        gameObject.SetActive(false);
        GameController.Ins.LoadStage();
    }
}
