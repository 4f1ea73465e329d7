/*
 * Wraps Google Play Games sign-in, leaderboards and score reporting through Unity's Social API,
 * and caches the signed-in player's name and avatar. Start calls Activate, which makes
 * PlayGamesPlatform the active Social platform that the casts below depend on. Ins, set in Awake,
 * lets the static methods reach the scene instance to run coroutines. On a first sign-in,
 * LoadProfile saves the name, then LoadImage waits for the avatar, stores it in GameController and
 * writes it to a PNG that GetAvatarGoogle reloads later.
 */
using GooglePlayGames;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms;

public class GooglePlayServicesScript : MonoBehaviour
{
    public static GooglePlayServicesScript Ins;
    private void Awake()
    {
        Ins = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
    }
    /// <summary>
    /// Login Google
    /// </summary>
    public static void LogIn(Action loginComplete = null)
    {
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                // LoadProfile sets IsLoginGoogle, so the name and avatar are only captured on the
                // first successful sign-in.
                if (!LoadDataPlayer.PlayerData.IsLoginGoogle) Ins.LoadProfile();
                loginComplete?.Invoke();
                Debug.Log("Login Sucess");
            }
            else
            {
                Debug.Log("Login failed");
            }
        });
    }

    /// <summary>
    /// sau khi login thành công sử dụng 2 hàm này
    /// </summary>
    public static void OnShowLeaderBoard(string leaderboard = null)
    {
        // A null id opens the generic all-leaderboards UI; a specific id needs the Play Games
        // cast.
        if (leaderboard == null)
            Social.ShowLeaderboardUI();
        else
            ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboard);
    }

    /// <summary>
    /// Gửi điểm lên
    /// </summary>
    public static void OnAddScoreToLeaderBoard(string leaderboard, int value)
    {

        // When the user is not signed in, the score is dropped without prompting a sign-in.
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(value, leaderboard, success =>
            {
                if (success)
                {
                    Debug.Log("Update Score Success");
                }
                else
                {
                    Debug.Log("Update Score Fail");
                }
            });
        }
    }
    /// <summary>
    /// đăng xuất 
    /// </summary>
    public void OnLogOut()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
    }

    public void LoadProfile()
    {
        LoadDataPlayer.PlayerData.IsLoginGoogle = true;
        LoadDataPlayer.PlayerData.NameGoogle = Social.localUser.userName;
        LoadDataPlayer.SaveDataPlayer();
        // Coroutines need a MonoBehaviour, so this runs on the instance even though LoadImage is
        // static.
        StartCoroutine(LoadImage());
    }

    public static IEnumerator LoadImage()
    {
        // The avatar can arrive after authentication, so this polls once per frame with no
        // timeout.
        while (Social.localUser.image == null)
        {
            Debug.Log("IMAGE NOT FOUND");
            yield return null;
        }
        var tex = Social.localUser.image;
        GameController.Ins.ImagePlayer = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2());
        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "useravatargoogle.png"),
            GameController.Ins.ImagePlayer.texture.EncodeToPNG());
    }

    public static Sprite GetAvatarGoogle()
    {
        if (GameController.Ins.ImagePlayer == null)
        {
            var path = Path.Combine(Application.persistentDataPath, "useravatargoogle.png");
            if (File.Exists(path))
            {
                // The 128x128 size is replaced by the PNG's own dimensions when LoadImage decodes
                // it.
                var tex = new Texture2D(128, 128);
                tex.LoadImage(File.ReadAllBytes(path));
                GameController.Ins.ImagePlayer = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
                return GameController.Ins.ImagePlayer;
            }
            else return GameController.Ins.ImagePlayer;
        }
        else return GameController.Ins.ImagePlayer;
    }
}
