/*
 * Runs the PvP matchmaking panel against a computer opponent. On enable it fills the player's side
 * from the Facebook, Google or local profile, and it shows the find button only when the balance
 * is at least 100 coins. Start splits the name and avatar TextAssets into line arrays.
 * ButtonFindUser then picks a region, starts cycling placeholder sprites and downloads the chosen
 * avatar. Only a successful download leads to SearchingUser, which charges 100 coins, reveals the
 * opponent, picks its knife sprite and hands over to the PvP game scene through GameController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class PanelPvpController : MonoBehaviour {
    public Text TextCoin;
    public Text TxtUserName1;
    public Text TxtUserName2;
    public Image ImgUser1;
    public Image ImgUser2;
    /// <summary>
    /// Placeholder opponent sprites: index 0 is shown while idle and LoadAvatarAi cycles through
    /// every entry during a search, so the list must not be empty.
    /// </summary>
    public List<Sprite> ListSpriteDefault;
    public GameObject ButtonFind, ImgNotCoin, TextSearching, Vs;

    //=>Name,Avatar AI
    public TextAsset NameItalia;
    public TextAsset NameGermany;
    public TextAsset NameFrance;
    public TextAsset NameSpain;
    public TextAsset NamePortugal;
    public TextAsset NameEngland;
    public TextAsset NameKorea;
    public TextAsset NameChina;
    public TextAsset NameThailand;
    public TextAsset AvatarJapan;
    public TextAsset AvatarItalia;
    public TextAsset AvatarGermany;
    public TextAsset AvatarFrance;
    public TextAsset AvatarSpain;
    public TextAsset AvatarPortugal;
    public TextAsset AvatarThaiLand;
    public TextAsset AvatarKorea;
    public TextAsset AvatarChina;
    /// <summary>
    /// The only region whose names are inline rather than read from a TextAsset; its avatars still
    /// come from AvatarJapan.
    /// </summary>
    private string[] _lstNameJapan = {"岸信介", "佐藤荣作", "岸信夫", "福田赳夫", "伊藤武郎", "丹阿弥谷津子", "團伊玖磨", "團伊玖磨"};
    /// <summary>
    /// Filled by Start with one element per line of the matching TextAsset; ButtonFindUser indexes
    /// these arrays, so it relies on Start having already run.
    /// </summary>
    private string[] _lstNameItalia, _lstNameGermany, _lstNameFrance, _lstNameSpain, _lstNamePortugal, _lstNameEngland, _lstNameKorea, _lstNameChina, _lstNameThailand;
    private string[] _lstAvatarJapan, _lstAvatarItalia, _lstAvatarGermany, _lstAvatarFrance, _lstAvatarSpain, _lstAvatarPortugal, _lstAvatarThaiLand, _lstAvatarKorea, _lstAvatarChina;

    private void OnEnable() {
        // Stops a LoadAvatarAi repeat left over from a search that never reached SearchingUser,
        // for example after a failed download.
        CancelInvoke();
        // Facebook is checked first when both login flags are set. A guest gets the local sprite
        // and a name such as Player1234, from 1000 to 4999, because the int Random.Range excludes
        // its upper bound.
        if (LoadDataPlayer.PlayerData.IsLoginFacebook) {
            ImgUser1.sprite = FacebookController.GetAvatarSprite();
            TxtUserName1.text = LoadDataPlayer.PlayerData.NameFacebook;
        } else if (LoadDataPlayer.PlayerData.IsLoginGoogle) {
            ImgUser1.sprite = GooglePlayServicesScript.GetAvatarGoogle(); 
            TxtUserName1.text = LoadDataPlayer.PlayerData.NameGoogle; 
        } else {
            ImgUser1.sprite = GameController.Ins.ImagePlayer;
            TxtUserName1.text = "Player" + Random.Range(1000, 5000);
        }
        // Resets the opponent side so a new search starts from the idle placeholder.
        ImgUser2.sprite = ListSpriteDefault[0];
        TxtUserName2.text = "....";
        TextSearching.SetActive(false);
        Vs.SetActive(false);
        CanvasController.Ins.PanelNotConnect.gameObject.SetActive(false);

        // 100 is the amount SearchingUser deducts, so the find button appears only when a full
        // entry fee is available; at 99 coins the not-enough-coins image shows instead.
        if (LoadDataPlayer.PlayerData.Coin >= 100) {
            ButtonFind.SetActive(true);
            ImgNotCoin.SetActive(false);
        } else {
            ButtonFind.SetActive(false);
            ImgNotCoin.SetActive(true);
        }
    }

    /// <summary>
    /// Runs once, after the first OnEnable. Split('\n') gives one element per line, plus an empty
    /// last element when the text ends with a newline.
    /// </summary>
    private void Start() {
        _lstNameItalia = NameItalia.text.Split('\n');
        _lstNameGermany = NameGermany.text.Split('\n');
        _lstNameFrance = NameFrance.text.Split('\n');
        _lstNameSpain = NameSpain.text.Split('\n');
        _lstNamePortugal = NamePortugal.text.Split('\n');
        _lstNameEngland = NameEngland.text.Split('\n');
        _lstNameKorea = NameKorea.text.Split('\n');
        _lstNameChina = NameChina.text.Split('\n');
        _lstNameThailand = NameThailand.text.Split('\n');
        _lstAvatarJapan = AvatarJapan.text.Split('\n');
        _lstAvatarItalia = AvatarItalia.text.Split('\n');
        _lstAvatarGermany = AvatarGermany.text.Split('\n');
        _lstAvatarFrance = AvatarFrance.text.Split('\n');
        _lstAvatarSpain = AvatarSpain.text.Split('\n');
        _lstAvatarPortugal = AvatarPortugal.text.Split('\n');
        _lstAvatarThaiLand = AvatarThaiLand.text.Split('\n');
        _lstAvatarKorea = AvatarKorea.text.Split('\n');
        _lstAvatarChina = AvatarChina.text.Split('\n');
    }

    public void ButtonFindUser() {
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Seach_user1, 1);
        // rnd from 0 to 9 picks one of ten branches with equal chance. Because the upper bound is
        // exclusive, names are drawn from index 1 to Length-2 and avatars from 0 to Length-2; for
        // the eight inline Japanese names that means indexes 1 to 6.
        int rnd = Random.Range(0, 10);
        string name, image;
        if (rnd == 0) {
            name = _lstNameGermany[Random.Range(1, _lstNameGermany.Length - 1)];
            image = _lstAvatarGermany[Random.Range(0, _lstAvatarGermany.Length - 1)];
        } else if (rnd == 1) {
            name = _lstNameKorea[Random.Range(1, _lstNameKorea.Length - 1)];
            image = _lstAvatarKorea[Random.Range(0, _lstAvatarKorea.Length - 1)];
        } else if (rnd == 2) {
            name = _lstNameJapan[Random.Range(1, _lstNameJapan.Length - 1)];
            image = _lstAvatarJapan[Random.Range(0, _lstAvatarJapan.Length - 1)];
        } else if (rnd == 3) {
            name = _lstNameFrance[Random.Range(1, _lstNameFrance.Length - 1)];
            image = _lstAvatarFrance[Random.Range(0, _lstAvatarFrance.Length - 1)];
        } else if (rnd == 4) {
            name = _lstNameSpain[Random.Range(1, _lstNameSpain.Length - 1)];
            image = _lstAvatarSpain[Random.Range(0, _lstAvatarSpain.Length - 1)];
        } else if (rnd == 5) {
            name = _lstNameThailand[Random.Range(1, _lstNameThailand.Length - 1)];
            image = _lstAvatarThaiLand[Random.Range(0, _lstAvatarThaiLand.Length - 1)];
        } else if (rnd == 6) {
            name = _lstNameChina[Random.Range(1, _lstNameChina.Length - 1)];
            image = _lstAvatarChina[Random.Range(0, _lstAvatarChina.Length - 1)];
        } else if (rnd == 7) {
            name = _lstNameItalia[Random.Range(1, _lstNameItalia.Length - 1)];
            image = _lstAvatarItalia[Random.Range(0, _lstAvatarItalia.Length - 1)];
        } else if (rnd == 8) {
            name = _lstNamePortugal[Random.Range(1, _lstNamePortugal.Length - 1)];
            image = _lstAvatarPortugal[Random.Range(0, _lstAvatarPortugal.Length - 1)];
        } else {
            name = _lstNameEngland[Random.Range(1, _lstNameEngland.Length - 1)];
            image = _lstAvatarPortugal[Random.Range(0, _lstAvatarPortugal.Length - 1)];
        }

        Debug.Log("urlImage: " + image);
        Debug.Log(name);
        // The download runs alongside the placeholder cycling started below. The find button is
        // hidden at once, so it cannot be tapped again while this request is pending.
        StartCoroutine(GetDataFromServer(image, name));
        ButtonFind.SetActive(false);
        TextSearching.SetActive(true);
        // A delay of 0 and a period of 0.01 s keep swapping the placeholder sprite until
        // SearchingUser, OnEnable or OnDisable cancels it.
        InvokeRepeating("LoadAvatarAi", 0, 0.01f);
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1, 1);
    }

    private void LoadAvatarAi() {
        ImgUser2.sprite = ListSpriteDefault[Random.Range(0, ListSpriteDefault.Count)];
    }

    /// <summary>
    /// Started only from a successful avatar download, so coins are charged only when an opponent
    /// can be shown. The deduction is saved and pushed to the coin display before the 1.3 s pause.
    /// </summary>
    private IEnumerator SearchingUser() {
        LoadDataPlayer.PlayerData.Coin -= 100;
        LoadDataPlayer.SaveDataPlayer(); 
        GameController.Ins.ShowCoinHandle.Invoke(LoadDataPlayer.PlayerData.Coin);
        yield return new WaitForSeconds(1.3f);
        
        SoundController.StopSoundEffect();
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Tim_duoc_User_choi1, 1);
        // Cancels only the placeholder cycling, so the downloaded sprite set next is not
        // overwritten by LoadAvatarAi.
        CancelInvoke("LoadAvatarAi");
        ImgUser2.sprite = GameController.Ins.AiSprite;
        TxtUserName2.text = GameController.Ins.AiName;

        int rnd = 0;
        // temp from 0 to 99 is split into bands: below 25 picks knife index 0-9, 25-49 picks
        // 100-109, and 50-74 picks 200-209. For example, temp 60 gives an index from 200 to 209,
        // so ListSprite must hold at least 210 entries.
        int temp = Random.Range(0, 100);
        if (temp < 25) {
            rnd = Random.Range(0, 10);
        } else if (temp < 50) {
            rnd = Random.Range(100, 110);
        } else if (temp < 75) {
            rnd = Random.Range(200, 210);
        } else if (temp < 75) {
            rnd = Random.Range(300, 320);
        }
        GameController.Ins.KnifeSpriteAi = GameController.Ins.ListSprite[rnd];
        TextSearching.SetActive(false);
        Vs.SetActive(true);
        // Layer -1 with normalized time 0 restarts the VS clip from its first frame for every
        // match.
        Vs.GetComponent<Animator>().Play("VS", -1, 0f);
        yield return new WaitForSeconds(1f);
        Vs.SetActive(false);
        // The game scene is activated before GameController.MultiGame starts the match.
        // Deactivating this panel last also runs OnDisable.
        CanvasController.Ins.GameScencePvp.gameObject.SetActive(true);
        GameController.Ins.MultiGame();
        gameObject.SetActive(false);
    }

    public void ButtonBack() {
        // Logged-in players go back to the home screen, and guests go back to the login panel.
        if (LoadDataPlayer.PlayerData.IsLoginFacebook || LoadDataPlayer.PlayerData.IsLoginGoogle) {
            CanvasController.Ins.HomeScence.gameObject.SetActive(true);
        } else {
            CanvasController.Ins.PanelLogin.gameObject.SetActive(true);
        }
        gameObject.SetActive(false);
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1, 1);
    }

    /// <summary>
    /// Stops the placeholder cycling whenever the panel is hidden, whichever path hid it.
    /// </summary>
    private void OnDisable() {
        CancelInvoke();
    }

    private IEnumerator GetDataFromServer(string urlImage, string name) {
        // The name is stored before the request, so GameController.AiName changes even when the
        // download then fails.
        GameController.Ins.AiName = name;
        UnityWebRequest www = UnityWebRequestTexture.GetTexture(urlImage);
        yield return www.SendWebRequest();

        // On a network or HTTP error only the not-connected panel appears. SearchingUser is not
        // started, so no coins are charged.
        if (www.isNetworkError || www.isHttpError) {
            CanvasController.Ins.PanelNotConnect.gameObject.SetActive(true);
        } else {
            Texture2D myTexture = DownloadHandlerTexture.GetContent(www);
            // The rectangle covers the whole texture and new Vector2() puts the pivot at the
            // bottom-left corner; a 128x128 download, for example, becomes a 128x128 sprite.
            GameController.Ins.AiSprite = Sprite.Create(myTexture, new Rect(0f, 0f, myTexture.width, myTexture.height), new Vector2());
            StartCoroutine(SearchingUser());
        }
    }
}
