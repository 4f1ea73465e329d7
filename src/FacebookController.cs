using System;
using System.IO;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// Facebook sign-in for versus play: stores the name in the player data and keeps the picture, in
/// memory and in a file, so the avatar still shows after a restart.
/// </summary>
public class FacebookController : MonoBehaviour
{
    public static FacebookController Instance;

    // GetAvatarSprite reads this same file name back.
    private const string AvatarFile = "useravatarfacebook.png";

    private Sprite _avatar;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// onLoggedIn runs only after a successful log-in, once the name is saved.
    /// </summary>
    public void FBLogin(Action onLoggedIn = null)
    {
        FB.LogIn((bool success) =>
        {
            if (!success)
            {
                Debug.Log("Facebook login failed");
                return;
            }
            LoadDataPlayer.PlayerData.IsLoginFacebook = true;
            LoadDataPlayer.PlayerData.NameFacebook = FB.UserName;
            LoadDataPlayer.SaveDataPlayer();
            KeepAvatar(FB.Picture);
            onLoggedIn?.Invoke();
        });
    }

    public void FBLogout()
    {
        FB.LogOut();
        LoadDataPlayer.PlayerData.IsLoginFacebook = false;
        LoadDataPlayer.SaveDataPlayer();
        _avatar = null;
    }

    private void KeepAvatar(Texture2D tex)
    {
        _avatar = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, AvatarFile), tex.EncodeToPNG());
    }

    /// <summary>
    /// The kept picture, else the one saved by an earlier log-in; null when there is neither.
    /// </summary>
    public static Sprite GetAvatarSprite()
    {
        if (Instance._avatar == null)
        {
            var path = Path.Combine(Application.persistentDataPath, AvatarFile);
            if (File.Exists(path))
            {
                // LoadImage resizes the texture to the stored PNG's dimensions.
                var tex = new Texture2D(128, 128);
                tex.LoadImage(File.ReadAllBytes(path));
                Instance._avatar = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
            }
        }
        return Instance._avatar;
    }
}
