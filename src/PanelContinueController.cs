/*
 * Runs the continue offer shown after a loss. A ring of point objects around GroupPoint acts as a
 * visual timer, hidden one at a time while a text countdown drops once a second. The player either
 * continues through an ad call or declines, and declining also happens on its own after nine
 * seconds. InitCirclePoint is a context-menu action that must fill ListPoint before the panel is
 * first enabled. OnEnable starts two repeating invokes and a coroutine, and OnDisable cancels the
 * invokes.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PanelContinueController : MonoBehaviour
{
    public GameObject ButtonNoThanks;
    public Text TxtCountDown;
    public Text TxtCountKnife;
    public GameObject LightPoint;
    private float _time;
    public Transform GroupPoint;
    public GameObject Point;
    public int NumObjectsPoint;
    public List<GameObject> ListPoint;
    private int _count;

    [ContextMenu("InitCirclePoint")]
    public void InitCirclePoint()
    {
        // Builds a fresh list, one entry per NumObjectsPoint, in angle order, so TimeDown hides
        // the points in that order.
        ListPoint = new List<GameObject>();
        for (int i = 0; i < NumObjectsPoint; i++)
        {
            // Points are 6 degrees apart on a radius of 160, so 60 points close a full circle; for
            // example, i = 15 gives 90 degrees, directly right of the centre.
            Vector3 posItem = CirclePoint(GroupPoint.GetComponent<RectTransform>().position, 160f, i * 6);
            // Turns each point so its up axis faces the centre of the ring.
            Quaternion rotItem = Quaternion.LookRotation(Vector3.forward, GroupPoint.GetComponent<RectTransform>().position - posItem);

            GameObject itemObject = Instantiate(Point);
            itemObject.GetComponent<RectTransform>().position = posItem;
            itemObject.GetComponent<RectTransform>().rotation = rotItem;
            // SetParent runs after the world position and rotation are set, and with its default
            // arguments it keeps them.
            itemObject.transform.SetParent(GroupPoint);
            ListPoint.Add(itemObject);
        }
    }

    /// <summary>
    /// Measures the angle from +y toward +x, which is clockwise on screen: ang 0 gives (cx, cy + r)
    /// and ang 90 gives (cx + r, cy).
    /// </summary>
    private Vector3 CirclePoint(Vector3 center, float radius, float ang)
    {
        Vector3 pos;
        pos.x = center.x + radius * Mathf.Sin(ang * Mathf.Deg2Rad);
        pos.y = center.y + radius * Mathf.Cos(ang * Mathf.Deg2Rad);
        pos.z = center.z;
        return pos;
    }

    void OnEnable()
    {
        TxtCountKnife.text = GameController.Ins.CountKnifeHit.ToString();
        ButtonNoThanks.SetActive(false);
        StartCoroutine(ShowButtonNoThanks());
        // Re-shows every point hidden during an earlier showing of the panel.
        foreach (GameObject _object in ListPoint)
        {
            _object.SetActive(true);
        }
        LightPoint.SetActive(true);
        // Needs at least one point in ListPoint, or indexing element 0 fails.
        LightPoint.transform.position = ListPoint[0].transform.position;
        _time = 10;
        TxtCountDown.text = _time.ToString();
        _count = 0;
        // TimeDown hides one point every 0.16 s, so 60 points empty in about 9.6 s. TimeDownText
        // counts the text down from 10 once a second.
        InvokeRepeating("TimeDown", 0.16f, 0.16f);
        InvokeRepeating("TimeDownText", 1f, 1f);
    }

    void OnDisable()
    {
        CancelInvoke();
    }

    /// <summary>
    /// Hides the current point and then moves the light onto the next one. After the last point it
    /// hides the light and cancels every invoke, which also stops the text countdown.
    /// </summary>
    void TimeDown()
    {
        ListPoint[_count].SetActive(false);
        _count++;
        if (_count >= ListPoint.Count)
        {
            LightPoint.SetActive(false);
            CancelInvoke();
            return;
        }
        LightPoint.transform.position = ListPoint[_count].transform.position;
        if (_count > NumObjectsPoint)
        {
            LightPoint.SetActive(false);
            CancelInvoke();
        }
    }

    private void TimeDownText()
    {
        _time--;
        TxtCountDown.text = _time.ToString();
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Continue, 1f);
    }

    /// <summary>
    /// The decline button appears after 2 s. If nothing else has happened after 7 more seconds,
    /// which is 9 s in all, declining runs automatically.
    /// </summary>
    IEnumerator ShowButtonNoThanks()
    {
        yield return new WaitForSeconds(2f);
        ButtonNoThanks.SetActive(true);
        yield return new WaitForSeconds(7f);
        ButtonNoThanksHandle();
    }

    /// <summary>
    /// CountPlay counts declines. On the third decline, or once TimePlay reaches 15, both counters
    /// reset and the PanelDone switch waits for the ShowFull callback; otherwise the switch happens
    /// at once.
    /// </summary>
    public void ButtonNoThanksHandle()
    {
        GameController.Ins.CountPlay++;
        if (GameController.Ins.CountPlay >= 3 || GameController.Ins.TimePlay >= 15)
        {
            GameController.Ins.CountPlay = 0;
            GameController.Ins.TimePlay = 0;
            SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1, 1f);
            API.Instance.ShowFull(() =>
            {
                PrefabsPoolControl.SpawnPool.DespawnAll();
                CanvasController.Ins.PanelDone.gameObject.SetActive(true);
                gameObject.SetActive(false);
            });
        }
        else
        {
            PrefabsPoolControl.SpawnPool.DespawnAll();
            SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1, 1f);
            CanvasController.Ins.PanelDone.gameObject.SetActive(true);
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sets IsPauseSystem before any ad call. With IsTest set it continues directly. Otherwise it
    /// uses ShowVideo if either video source reports ready, and falls back to ShowFull; both paths
    /// end in AdsPlayGameContinue.
    /// </summary>
    public void ButtonContinue()
    {
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Button_click1, 1f);
        API.Instance.IsPauseSystem = true;
        if (CanvasController.Ins.IsTest)
        {
            GameController.Ins.AdsPlayGameContinue();
        }
        else
        {
            if (API.Instance.Unity.IsVideoAvailable() || API.Instance.Admob.RewardBasedVideo.IsLoaded())
            {
                API.Instance.ShowVideo(GameController.Ins.AdsPlayGameContinue);
            }
            else
            {
                API.Instance.ShowFull(GameController.Ins.AdsPlayGameContinue);
            }
        }
    }
}
