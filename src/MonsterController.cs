/*
 * Lays out a ring of knife obstacles and coins around a monster's circle collider and starts its
 * animation after a short frozen pause. InitData records the animation name as _mechanic, freezes
 * the Animator, resets a material color and then calls InitCircleObs. That method picks a pattern
 * from the layout type, from GameController.Ins.CountStageFinish and from which code substrings
 * _mechanic contains. Each position comes from CirclePoint, and each spawned transform comes from
 * the shared pool, is initialised through ObsController and is added to
 * GameController.Ins.KnifeList. Coins are skipped whenever GameController.Ins.ModeMulltil is set.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using PathologicalGames;

public class MonsterController : MonoBehaviour
{
    /// <summary>
    /// InitData kills any DOTween tweens on this renderer's material, then sets its _Black color.
    /// </summary>
    public SkeletonAnimation MonsterRenderer;
    /// <summary>
    /// Supplies the ring geometry: its offset moves the ring center away from the transform
    /// position, and its radius is the knife radius, with coins placed 0.5 units further out.
    /// </summary>
    public CircleCollider2D CircleCollider2D;
    private Animator _animator;

    /// <summary>
    /// Holds the animation name from the last InitData call. Most layout branches test it with
    /// Contains, so it must be set before they run, or Contains throws on null. The test is a
    /// substring match, so "E1" also matches inside a longer code such as "E12".
    /// </summary>
    private string _mechanic;

    private void Awake()
    {
        // InitData depends on this cached component, so the GameObject needs an Animator.
        _animator = GetComponent<Animator>();
    }

    public void InitData(string animationName, int typeObs)
    {
        _mechanic = animationName;
        // Starts the named state on layer 0. Because speed is set to 0 on the next line, the
        // monster holds still until PlayAni resumes it.
        _animator.Play(animationName, 0, -1);
        _animator.speed = 0;

        // Killing the material's tweens first stops a running DOTween animation from overwriting
        // the color set on the next line.
        MonsterRenderer.GetComponent<Renderer>().material.DOKill();
        MonsterRenderer.GetComponent<Renderer>().material.SetColor("_Black", Color.black);

        // Runs after _mechanic is assigned, because most layout branches read it.
        InitCircleObs(typeObs);
        // A second InitData call within half a second starts another coroutine, and each coroutine
        // sets speed to 1 when its own wait ends.
        StartCoroutine(PlayAni());
    }

    private IEnumerator PlayAni()
    {
        // This is scaled time, so the wait stretches with Time.timeScale and never finishes while
        // it is 0.
        yield return new WaitForSeconds(0.5f);
        _animator.speed = 1;
    }

    /// <summary>
    /// Knife i sits at i * step degrees clockwise from straight up. Coins use the same formula plus
    /// an optional start angle, on a ring 0.5 units wider. Types 1 to 25 place fixed knives. Any
    /// other value, including the default 0, places only coins, chosen by stage count and
    /// _mechanic, and calls InitCircleCoin for stages other than 5, 10, 15, 20, 25 and 30.
    /// </summary>
    public void InitCircleObs(int type = 0)
    {
        if (type == 1)
        {
            // Integer Random.Range excludes its upper bound. This knife lands at index 0 to 2 (0,
            // 40 or 80 degrees) and the next one at index 4 to 7 (160 to 280 degrees), so neither
            // can take the coin's index 3, which is 120 degrees.
            InstanceKnifeObs(Random.Range(0, 3), 40);
            InstanceKnifeObs(Random.Range(4, 8), 40);
            InstanceCoin(3, 40);
        }
        else if (type == 2)
        {
            // The knives sit at 0 and 180 degrees. The coin lists below leave out the indices that
            // land on those angles, such as index 4 at 45 degrees or index 5 at 36 degrees.
            InstanceKnifeObs(0, 45);
            InstanceKnifeObs(4, 45);
            if (GameController.Ins.CountStageFinish == 10)
            {
                if (_mechanic.Contains("E3"))
                {
                    InstanceCoin(1, 45);
                    InstanceCoin(2, 45);
                    InstanceCoin(3, 45);
                    InstanceCoin(5, 45);
                    InstanceCoin(6, 45);
                    InstanceCoin(7, 45);
                }
                else if (_mechanic.Contains("H3"))
                {
                    InstanceCoin(1, 36);
                    InstanceCoin(2, 36);
                    InstanceCoin(3, 36);
                    InstanceCoin(4, 36);
                    InstanceCoin(6, 36);
                    InstanceCoin(7, 36);
                    InstanceCoin(8, 36);
                    InstanceCoin(9, 36);
                }
            }
            // Stage 20 with E1 repeats the eight-coin, 36-degree ring that H3 gets at stage 10.
            if (GameController.Ins.CountStageFinish == 20)
            {
                if (_mechanic.Contains("E1"))
                {
                    InstanceCoin(1, 36);
                    InstanceCoin(2, 36);
                    InstanceCoin(3, 36);
                    InstanceCoin(4, 36);
                    InstanceCoin(6, 36);
                    InstanceCoin(7, 36);
                    InstanceCoin(8, 36);
                    InstanceCoin(9, 36);
                }
            }
            // This coin at 90 degrees is added at every stage except 25, on top of any ring placed
            // above.
            if (GameController.Ins.CountStageFinish != 25)
            {
                InstanceCoin(1, 90);
            }
        }
        else if (type == 3)
        {
            // x is 0 to 6. Seven 51-degree slots nearly close the circle, since the last one is at
            // 6 * 51 = 306 degrees. The loop puts a coin in every slot except the knife's.
            int x = Random.Range(0, 7);
            InstanceKnifeObs(x, 51);
            // Coins are skipped only when the stage count is 30 and the name contains M1.
            if (GameController.Ins.CountStageFinish != 30 || !_mechanic.Contains("M1"))
            {
                for (var i = 0; i < 7; i++)
                {
                    if (i != x)
                    {
                        InstanceCoin(i, 51);
                    }
                }
            }
        }
        else if (type == 4)
        {
            for (var i = 0; i < 8; i++)
            {
                InstanceKnifeObs(i, 45);
                // A start angle of 22 puts each coin roughly midway between neighbouring knives:
                // knife 1 is at 45 degrees and coin 1 at 67.
                InstanceCoin(i, 45, 22);
            }
        }
        else if (type == 5)
        {
            for (var i = 0; i < 9; i++)
            {
                InstanceKnifeObs(i, 40);
            }

            // Nine 40-degree knives fill the whole circle. Coins at the 20-degree midpoints appear
            // only at stage 25 with E3.
            if (GameController.Ins.CountStageFinish == 25 && _mechanic.Contains("E3"))
            {
                for (var i = 0; i < 9; i++)
                {
                    InstanceCoin(i, 40, 20);
                }
            }
        }
        else if (type == 6)
        {
            for (var i = 0; i < 3; i++)
            {
                InstanceKnifeObs(i, 120);
            }

            // At stage 25 coins appear only for E2, at indices that skip 0, 3 and 6 (the knives at
            // 0, 120 and 240 degrees). At any other stage, three coins sit midway at 60, 180 and
            // 300 degrees.
            if (GameController.Ins.CountStageFinish == 25)
            {
                if (_mechanic.Contains("E2"))
                {
                    InstanceCoin(1, 40);
                    InstanceCoin(2, 40);
                    InstanceCoin(4, 40);
                    InstanceCoin(5, 40);
                    InstanceCoin(7, 40);
                    InstanceCoin(8, 40);
                }
            }
            else
            {
                for (var i = 0; i < 3; i++)
                {
                    InstanceCoin(i, 120, 60);
                }
            }
        }
        else if (type == 7)
        {
            InstanceKnifeObs(1, 60);
            InstanceKnifeObs(2, 60);
            InstanceKnifeObs(4, 60);
            InstanceKnifeObs(5, 60);
            // The knives are at 60, 120, 240 and 300 degrees. The E3 coins fill 330, 0 and 30
            // degrees and 150, 180 and 210 degrees. The else branch (i * 30 + 150 and i * 30 +
            // 330) yields the same six angles, so only stage 10 without E3 leaves no coins.
            if (GameController.Ins.CountStageFinish == 10)
            {
                if (_mechanic.Contains("E3"))
                {
                    InstanceCoin(0, 60, 30);
                    InstanceCoin(0, 60, -30);
                    InstanceCoin(0, 60);
                    InstanceCoin(3, 60, 30);
                    InstanceCoin(3, 60, -30);
                    InstanceCoin(3, 60);
                }
            }
            else
            {
                for (var i = 0; i < 3; i++)
                {
                    InstanceCoin(i, 30, 150);
                    InstanceCoin(i, 30, 330);
                }
            }
        }
        else if (type == 8)
        {
            for (var i = 0; i < 5; i++)
            {
                InstanceKnifeObs(i, 72);
                // An offset of 31 puts each coin just past the midpoint of its 72-degree gap.
                InstanceCoin(i, 72, 31);
            }
        }
        else if (type == 9)
        {
            InstanceKnifeObs(1, 60);
            InstanceKnifeObs(2, 60);
            InstanceCoin(3, 60);
            InstanceCoin(4, 60);
            InstanceCoin(5, 60);
        }
        else if (type == 10)
        {
            for (var i = 0; i < 2; i++)
            {
                InstanceKnifeObs(i, 45);
            }
        }
        else if (type == 11)
        {
            for (var i = 0; i < 2; i++)
            {
                InstanceKnifeObs(i, 120);
            }
        }
        else if (type == 12)
        {
            for (var i = 0; i < 10; i++)
            {
                InstanceKnifeObs(i, 36);
                // Ten knives every 36 degrees, each followed by a coin at the 18-degree midpoint.
                InstanceCoin(i, 36, 18);
            }
        }
        else if (type == 13)
        {
            InstanceKnifeObs(1, 45);
            InstanceKnifeObs(4, 45);
            InstanceKnifeObs(5, 45);
            InstanceKnifeObs(6, 45);
        }
        else if (type == 14)
        {
            for (var i = 0; i < 2; i++)
            {
                InstanceKnifeObs(i, 90);
            }
        }
        else if (type == 15)
        {
            InstanceKnifeObs(1, 72);
            InstanceKnifeObs(2, 72);
            InstanceKnifeObs(4, 72);
        }
        else if (type == 16)
        {
            for (var i = 0; i < 4; i++)
            {
                InstanceKnifeObs(i, 90);
                // Coins at 45, 135, 225 and 315 degrees, midway between the four knives.
                InstanceCoin(i, 90, 45);
            }
        }
        else if (type == 17)
        {
            InstanceKnifeObs(0, 45);
            InstanceKnifeObs(3, 45);
            InstanceKnifeObs(4, 45);
        }
        else if (type == 18)
        {
            for (var i = 0; i < 7; i++)
            {
                InstanceKnifeObs(i, 45);
            }
        }
        else if (type == 19)
        {
            InstanceKnifeObs(1, 40);
            InstanceKnifeObs(2, 40);
            // The knives sit at 40 and 80 degrees. At stage 5, E1 or E2 names get coins at 200,
            // 240 and 280 degrees, and E3 adds one at 160. Every other stage places no coins.
            if (GameController.Ins.CountStageFinish == 5)
            {
                if (_mechanic.Contains("E1") || _mechanic.Contains("E2"))
                {
                    InstanceCoin(5, 40);
                    InstanceCoin(6, 40);
                    InstanceCoin(7, 40);
                }
                else if (_mechanic.Contains("E3"))
                {
                    InstanceCoin(4, 40);
                    InstanceCoin(5, 40);
                    InstanceCoin(6, 40);
                    InstanceCoin(7, 40);
                }
            }
        }
        else if (type == 20)
        {
            InstanceKnifeObs(1, 45);
            InstanceKnifeObs(2, 45);
            InstanceKnifeObs(4, 45);
            InstanceKnifeObs(5, 45);
            InstanceKnifeObs(6, 45);
        }
        else if (type == 21)
        {
            for (var i = 0; i < 6; i++)
            {
                InstanceKnifeObs(i, 40);
            }
        }
        else if (type == 22)
        {
            for (var i = 0; i < 3; i++)
            {
                InstanceKnifeObs(i, 40);
            }

            if (GameController.Ins.CountStageFinish == 5)
            {
                if (_mechanic.Contains("E1") || _mechanic.Contains("E2"))
                {
                    // With step 20 and start 120, indices 5 to 7 give 220, 240 and 260 degrees,
                    // across from the knives at 0, 40 and 80.
                    InstanceCoin(5, 20, 120);
                    InstanceCoin(6, 20, 120);
                    InstanceCoin(7, 20, 120);
                }
                else if (_mechanic.Contains("E3"))
                {
                    InstanceCoin(4, 20, 120);
                    InstanceCoin(5, 20, 120);
                    InstanceCoin(6, 20, 120);
                    InstanceCoin(7, 20, 120);
                }
            }
        }
        else if (type == 23)
        {
            for (var i = 0; i < 6; i++)
            {
                InstanceKnifeObs(i, 60);
            }

            // Stages 5 and 10 show the midpoint coins only for certain names, while every other
            // stage shows them always.
            if (GameController.Ins.CountStageFinish == 5)
            {
                if (_mechanic.Contains("H1") || _mechanic.Contains("H2"))
                {
                    for (var i = 0; i < 6; i++)
                    {
                        InstanceCoin(i, 60, 30);
                    }
                }
            }
            else if (GameController.Ins.CountStageFinish == 10)
            {
                if (_mechanic.Contains("M1")
                    ||
                    _mechanic.Contains("M2"))
                {
                    for (var i = 0; i < 6; i++)
                    {
                        InstanceCoin(i, 60, 30);
                    }
                }
            }
            else
            {
                for (var i = 0; i < 6; i++)
                {
                    InstanceCoin(i, 60, 30);
                }
            }
        }
        else if (type == 24)
        {
            InstanceKnifeObs(1, 45);
            InstanceKnifeObs(2, 45);
            InstanceKnifeObs(7, 45);
            InstanceKnifeObs(8, 45);
        }
        else if (type == 25)
        {
            for (var i = 0; i < 3; i++)
            {
                InstanceKnifeObs(i, 90);
            }

            for (var i = 0; i < 4; i++)
            {
                // Start angle 135 with step 90 gives 135, 225, 315 and 405 (that is, 45) degrees,
                // so no coin lands on the knives at 0, 90 and 180.
                InstanceCoin(i, 90, 135);
            }
        }
        else
        {
            // These layouts place coins only. Each else-if chain tests names in order, so the
            // first matching code wins. At a listed stage with no matching name, nothing is
            // placed.
            if (GameController.Ins.CountStageFinish == 5)
            {
                if (_mechanic.Contains("E1") || _mechanic.Contains("E2"))
                {
                    for (var i = 0; i < 3; i++)
                    {
                        InstanceCoin(i, 120);
                    }
                }
                else if (_mechanic.Contains("E3"))
                {
                    for (var i = 0; i < 4; i++)
                    {
                        InstanceCoin(i, 90);
                    }
                }
                else if (_mechanic.Contains("M1") || _mechanic.Contains("M2"))
                {
                    for (var i = 0; i < 8; i++)
                    {
                        // Step 22 from 112 places eight coins between 112 and 266 degrees, an arc
                        // from lower right across the bottom to the left.
                        InstanceCoin(i, 22, 112);
                    }
                }
            }
            else if (GameController.Ins.CountStageFinish == 10)
            {
                if (_mechanic.Contains("M3"))
                {
                    for (var i = 0; i < 8; i++)
                    {
                        InstanceCoin(i, 45);
                    }
                }
                else if (_mechanic.Contains("H1") || _mechanic.Contains("H2"))
                {
                    for (var i = 0; i < 6; i++)
                    {
                        InstanceCoin(i, 60);
                    }
                }
            }
            else if (GameController.Ins.CountStageFinish == 15)
            {
                if (_mechanic.Contains("E3"))
                {
                    for (var i = 0; i < 4; i++)
                    {
                        // Step 10 from -20 gives -20, -10, 0 and 10 degrees, a short arc around
                        // the top.
                        InstanceCoin(i, 10, -20);
                    }
                }
                else if (_mechanic.Contains("M1"))
                {
                    for (var i = 0; i < 6; i++)
                    {
                        InstanceCoin(i, 60);
                    }
                }
                else if (_mechanic.Contains("H1"))
                {
                    for (var i = 0; i < 6; i++)
                    {
                        InstanceCoin(i, 60);
                    }
                }
                else if (_mechanic.Contains("H2"))
                {
                    for (var i = 0; i < 8; i++)
                    {
                        InstanceCoin(i, 45);
                    }
                }
            }
            else if (GameController.Ins.CountStageFinish == 20)
            {
                if (_mechanic.Contains("E2"))
                {
                    for (var i = 0; i < 4; i++)
                    {
                        InstanceCoin(i, 90);
                    }
                }
                else if (_mechanic.Contains("E3"))
                {
                    for (var i = 0; i < 6; i++)
                    {
                        // This gives angles from 160 to 210 degrees, a short arc around the
                        // bottom.
                        InstanceCoin(i, 10, 160);
                    }
                }
                else if (_mechanic.Contains("M1"))
                {
                    for (var i = 0; i < 6; i++)
                    {
                        InstanceCoin(i, 60);
                    }
                }
                else if (_mechanic.Contains("H1"))
                {
                    for (var i = 0; i < 8; i++)
                    {
                        InstanceCoin(i, 45);
                    }
                }
            }
            else if (GameController.Ins.CountStageFinish == 25)
            {
                if (_mechanic.Contains("E4"))
                {
                    for (var i = 0; i < 4; i++)
                    {
                        InstanceCoin(i, 90);
                    }
                }
                else if (_mechanic.Contains("M1"))
                {
                    for (var i = 0; i < 6; i++)
                    {
                        InstanceCoin(i, 10, -20);
                    }
                }
                else if (_mechanic.Contains("M2"))
                {
                    InstanceCoin(1, 60);
                }
            }
            else if (GameController.Ins.CountStageFinish == 30)
            {
                if (_mechanic.Contains("E1") || _mechanic.Contains("E2"))
                {
                    // Integer Random.Range(3, 5) yields 3 or 4, so the coins start at the top and
                    // are spaced 90 degrees apart.
                    var amount = Random.Range(3, 5);
                    for (var i = 0; i < amount; i++)
                    {
                        InstanceCoin(i, 90);
                    }
                }
            }
            else
            {
                InitCircleCoin();
            }
        }
    }

    /// <summary>
    /// Places zero to three coins on the wider coin ring at 30, 50 and 70 degrees, from (i + 1.5) *
    /// 20. Unlike InstanceCoin, it parents them to this transform itself rather than to its first
    /// child. It does nothing in ModeMulltil.
    /// </summary>
    public void InitCircleCoin()
    {
        if (GameController.Ins.ModeMulltil)
        {
            return;
        }

        // The count is drawn once, before the loop starts.
        for (int i = 0, count = Random.Range(0, 4); i < count; i++)
        {
            Vector3 pos = CirclePoint(transform.position + (Vector3) CircleCollider2D.offset,
                CircleCollider2D.radius + 0.5f, i + 1.5f, 20);
            // The object's up axis points from its position toward the monster's center, which
            // aims the coin inward.
            var rotation = Quaternion.LookRotation(Vector3.forward, transform.position - pos);
            var coin = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool.Coin, pos, rotation);
            coin.GetComponent<ObsController>().InitObs();
            GameController.Ins.KnifeList.Add(coin.gameObject);
            coin.SetParent(transform);
            coin.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Returns a point on a circle around center at angle i * step + startAng degrees, measured
    /// clockwise from straight up because x uses Sin and y uses Cos. Example: i = 2, step = 45,
    /// startAng = 0 gives 90 degrees, which is radius units to the right of center.
    /// </summary>
    private Vector3 CirclePoint(Vector3 center, float radius, float i, int step, int startAng = 0)
    {
        var ang = i * step + startAng;
        Vector3 pos;
        pos.x = center.x + radius * Mathf.Sin(ang * Mathf.Deg2Rad);
        pos.y = center.y + radius * Mathf.Cos(ang * Mathf.Deg2Rad);
        // z is copied from the center, so every knife and coin keeps the monster's depth.
        pos.z = center.z;
        return pos;
    }


    /// <summary>
    /// step defaults to 0, which would stack every index at the top. This transform needs a first
    /// child, because GetChild(0) throws when there is none.
    /// </summary>
    private void InstanceKnifeObs(int i, int step = 0)
    {
        Vector3 pos = CirclePoint(transform.position + (Vector3) CircleCollider2D.offset, CircleCollider2D.radius, i,
            step);
        var rotation = Quaternion.LookRotation(Vector3.forward, transform.position - pos);
        var knife = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool.Obs, pos, rotation);
        // This runs on every spawn, so a reused pool instance gets its collider enabled and its
        // body made kinematic again.
        knife.GetComponent<ObsController>().InitObs();

        // Stage 15 with an E1 name uses the small knife sprite. Every other case takes the sprite
        // that ObsController picks.
        if (GameController.Ins.CountStageFinish == 15 && _mechanic.Contains("E1"))
        {
            knife.GetComponentInChildren<SpriteRenderer>().sprite = GameController.Ins.KnifeSmallObs;
        }
        else
        {
            knife.GetComponent<ObsController>().SetSpriteObs();
        }

        // KnifeList holds knives and coins alike, since InstanceCoin and InitCircleCoin add to it
        // too.
        GameController.Ins.KnifeList.Add(knife.gameObject);
        knife.SetParent(transform.GetChild(0));
        // SetParent keeps the world transform by default, which can change the local scale.
        // Resetting it to one makes the knife follow the parent's scale.
        knife.localScale = Vector3.one;
    }

    /// <summary>
    /// This check turns every coin call into a no-op in ModeMulltil, so layouts in that mode
    /// contain knives only.
    /// </summary>
    private void InstanceCoin(int i, int step = 0, int startAng = 0)
    {
        if (GameController.Ins.ModeMulltil)
        {
            return;
        }

        Vector3 pos = CirclePoint(transform.position + (Vector3) CircleCollider2D.offset,
            CircleCollider2D.radius + 0.5f, i,
            step, startAng);
        var rotation = Quaternion.LookRotation(Vector3.forward, transform.position - pos);
        var coin = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool.Coin, pos, rotation);
        coin.GetComponent<ObsController>().InitObs();
        GameController.Ins.KnifeList.Add(coin.gameObject);
        coin.SetParent(transform.GetChild(0));
        coin.localScale = Vector3.one;
    }
}
