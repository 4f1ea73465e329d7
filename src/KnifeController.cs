using UnityEngine;
using UnityEngine.EventSystems;
using Random = UnityEngine.Random;

/// <summary>
/// The thrown knife. GameController spawns it at SpawnKnifePoss and calls Reset; a tap (or, on the
/// computer's versus turn, the knife itself) throws it straight up. It sticks in the target and turns
/// with it, fails the stage on a stuck or obstacle knife, and collects the coins it passes, in flight
/// or stuck.
/// The tag tells the other knives what it is: KnifeIdle while it waits, Hit while it flies, Knife
/// once it sticks (later knives fail on it) and Idle after it bounced off.
/// </summary>
public class KnifeController : MonoBehaviour
{
    private enum KnifeState
    {
        Ready,
        Flying,
        Stuck,
        Fallen
    }

    /// <summary>
    /// Flight speed in units per second.
    /// </summary>
    public float Speed = 25f;

    /// <summary>
    /// Chance that the computer throws without looking.
    /// </summary>
    [Range(0, 1)] public float AiMistake = 0.1f;

    /// <summary>
    /// Seconds after which the computer throws whatever it sees, well inside the 15 s turn.
    /// </summary>
    public float AiTimeOut = 6f;

    private Rigidbody2D _rigidbody2D;
    private BoxCollider2D _boxCollider2D;
    private SpriteRenderer _spriteRenderer;
    private KnifeState _state;
    private bool _isHitKnife;
    private bool _isHitMonster;
    private float _aiTime;
    private float _aiWait;
    private bool _isAiMistake;
    // The target's spin in degrees per frame, read from its spinning first child.
    private float _spin;
    private float _lastAngle;
    private bool _isSpinRead;

    private void Awake()
    {
        _rigidbody2D = GetComponent<Rigidbody2D>();
        _boxCollider2D = GetComponent<BoxCollider2D>();
        _spriteRenderer = GetComponentInChildren<SpriteRenderer>();
    }

    /// <summary>
    /// Readies a freshly spawned (or reused) knife at the spawn point: upright, kinematic, still,
    /// colliders on, showing the knife of whoever throws it.
    /// </summary>
    public void Reset()
    {
        CancelInvoke();
        _state = KnifeState.Ready;
        _isHitKnife = false;
        _isHitMonster = false;
        tag = Config.KnifeIdle;

        transform.position = GameController.Ins.SpawnKnifePoss.position;
        transform.rotation = Quaternion.identity;
        // A reused knife may come back from a stage clear, which let it fall with gravity and spin.
        _rigidbody2D.isKinematic = true;
        _rigidbody2D.velocity = Vector2.zero;
        _rigidbody2D.angularVelocity = 0;
        _rigidbody2D.gravityScale = 0;
        _rigidbody2D.freezeRotation = true;
        foreach (var item in GetComponents<BoxCollider2D>())
        {
            item.enabled = true;
        }

        if (IsAiTurn())
        {
            _spriteRenderer.sprite = GameController.Ins.KnifeSpriteAi;
            _aiTime = 0;
            _spin = 0;
            _isSpinRead = false;
            _aiWait = Random.Range(0.5f, 1.5f);
            _isAiMistake = Random.value < AiMistake;
        }
        else if (PlayerPrefs.GetInt(Config.UserAllKnife, 0) != 0 && GameController.Ins.ListIdKnifeActive.Count > 0)
        {
            // Use-all: every knife takes the look of a random owned knife.
            var id = GameController.Ins.ListIdKnifeActive[Random.Range(0, GameController.Ins.ListIdKnifeActive.Count)];
            _spriteRenderer.sprite = GameController.Ins.ListSprite[id];
        }
        else
        {
            _spriteRenderer.sprite = GameController.Ins.ListSprite[LoadDataPlayer.PlayerData.IdKnife];
        }
    }

    private void Update()
    {
        if (_state == KnifeState.Flying)
        {
            // Hits are gathered during the physics step and settled here, so a knife that touches a
            // stuck knife and the target at once fails.
            if (_isHitKnife)
            {
                Fail();
            }
            else if (_isHitMonster)
            {
                Stick();
            }

            return;
        }

        if (_state != KnifeState.Ready || !IsPlayOpen())
        {
            return;
        }

        if (IsAiTurn())
        {
            AiUpdate();
        }
        else if (SwipeControll.Ins.Tap && !IsPointerOverButton())
        {
            Throw();
        }
    }

    private bool IsAiTurn()
    {
        return GameController.Ins.ModeMulltil && GameController.Ins.AiComputer;
    }

    /// <summary>
    /// A stage is in play, and in versus no result is showing: a turn that ran out of time or an
    /// app left too long ends the match there, and nothing is thrown after it.
    /// </summary>
    private bool IsPlayOpen()
    {
        if (!GameController.Ins.IsPlaying)
        {
            return false;
        }

        if (GameController.Ins.ModeMulltil)
        {
            return !CanvasController.Ins.PanelPvpWin.gameObject.activeInHierarchy &&
                   !CanvasController.Ins.PanelPvpLose.gameObject.activeInHierarchy;
        }

        return true;
    }

    private bool IsPointerOverButton()
    {
        return EventSystem.current != null && (EventSystem.current.IsPointerOverGameObject(-1) ||
                                               EventSystem.current.IsPointerOverGameObject(0));
    }

    private void Throw()
    {
        _state = KnifeState.Flying;
        tag = Config.Hit;
        // Dynamic while it flies, so it meets the kinematic stuck knives and obstacles.
        _rigidbody2D.isKinematic = false;
        _rigidbody2D.gravityScale = 0;
        _rigidbody2D.velocity = (Vector2) transform.up * Speed;
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Throw_knife, 1f);
    }

    /// <summary>
    /// The computer waits a moment, then throws once its way looks clear; sometimes it does not look,
    /// and it never lets its turn run out.
    /// </summary>
    private void AiUpdate()
    {
        var target = GameController.Ins.MonsterPossition;
        if (target.childCount > 0)
        {
            var angle = target.GetChild(0).eulerAngles.z;
            if (_isSpinRead)
            {
                _spin = Mathf.DeltaAngle(_lastAngle, angle);
            }

            _lastAngle = angle;
            _isSpinRead = true;
        }

        _aiTime += Time.deltaTime;
        if (_aiTime < _aiWait)
        {
            return;
        }

        if (_isAiMistake || _aiTime >= AiTimeOut || IsPathClear())
        {
            Throw();
        }
    }

    /// <summary>
    /// Looks from PossAi and PossAi2 (the two edges of the knife's way) toward the target, straight
    /// and turned by Angle toward the side the target spins in from, the part that turns under the
    /// knife while it flies (both sides while it does not spin). The way is clear when no ray within
    /// LayerMask meets a stuck knife or an obstacle before the target. The knife's own collider is off
    /// while it looks.
    /// </summary>
    private bool IsPathClear()
    {
        _boxCollider2D.enabled = false;
        var isClear = IsRayClear(GameController.Ins.PossAi) && IsRayClear(GameController.Ins.PossAi2);
        _boxCollider2D.enabled = true;
        return isClear;
    }

    private bool IsRayClear(Transform from)
    {
        Vector2 origin = from != null ? from.position : transform.position;
        Vector2 target = GameController.Ins.MonsterPossition.position;
        var distance = Vector2.Distance(origin, target);
        var direction = (target - origin).normalized;
        // A target turning clockwise (negative spin) brings in what is now on the right, reached by
        // turning the ray clockwise, and the other way round.
        var turn = GameController.Ins.Angle;
        float[] angles = _spin < 0 ? new[] {0, -turn} : _spin > 0 ? new[] {0, turn} : new[] {0, turn, -turn};
        foreach (var angle in angles)
        {
            Vector2 ray = Quaternion.Euler(0, 0, angle) * (Vector3) direction;
            var hit = Physics2D.Raycast(origin, ray, distance, GameController.Ins.LayerMask);
            if (hit.collider != null && (hit.collider.CompareTag(Config.Knife) || hit.collider.CompareTag(Config.Obs)))
            {
                return false;
            }
        }

        return true;
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        OnHit(other.collider);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        OnHit(other);
    }

    private void OnHit(Collider2D other)
    {
        // Coins are taken by the flying knife and by a stuck one that the target turns through them
        // (the random coins sit on the target itself, not on its spinning child).
        if (other.CompareTag(Config.Coin))
        {
            if (_state == KnifeState.Flying || _state == KnifeState.Stuck)
            {
                GetCoin(other.gameObject);
            }

            return;
        }

        if (_state != KnifeState.Flying)
        {
            return;
        }

        if (other.CompareTag(Config.Knife) || other.CompareTag(Config.Obs))
        {
            _isHitKnife = true;
            _rigidbody2D.velocity = Vector2.zero;
        }
        else if (other.CompareTag(Config.Monster))
        {
            _isHitMonster = true;
            _rigidbody2D.velocity = Vector2.zero;
        }
    }

    /// <summary>
    /// Stops in the target's spinning first child, so it turns with it, and counts the hit and the knife
    /// spent (a knife that fails is not spent: a continue gives it back). Then the stage clears when no
    /// knife is left, else the next knife comes (in versus, from the other side once this turn's knives
    /// are spent).
    /// </summary>
    private void Stick()
    {
        var game = GameController.Ins;
        _state = KnifeState.Stuck;
        tag = Config.Knife;
        _rigidbody2D.velocity = Vector2.zero;
        _rigidbody2D.isKinematic = true;
        transform.SetParent(game.MonsterPossition.GetChild(0), true);
        game.KnifeList.Add(gameObject);

        game.CountKnifeHit++;
        game.UpdateCountKnife();
        var gameScenceController = !game.ModeMulltil
            ? CanvasController.Ins.GameScence.GetComponent<GameScenceController>()
            : CanvasController.Ins.GameScencePvp.GetComponent<GameScenceController>();
        gameScenceController.TextCountKnife.text = game.CountKnifeHit.ToString();

        game.GetSoundHit();
        if (game.EffectHit != null)
        {
            PrefabsPoolControl.SpawnPool.Spawn(game.EffectHit, TipPosition(), Quaternion.identity);
        }

        Vibrate();

        if (!IsPlayOpen())
        {
            return;
        }

        // StageFinish does nothing while knives are left; when it clears the stage it stops play.
        game.StageFinish();
        if (!game.IsPlaying)
        {
            return;
        }

        if (game.ModeMulltil && game.CountKnifeTurn <= 0)
        {
            game.AiComputer = !game.AiComputer;
            game.SetCountKnifeTurnMulti();
        }

        game.SpawnKnife();
    }

    /// <summary>
    /// Bounces off a stuck or obstacle knife and falls out of play, failing the stage.
    /// </summary>
    private void Fail()
    {
        _state = KnifeState.Fallen;
        tag = Config.Idle;
        foreach (var item in GetComponents<BoxCollider2D>())
        {
            item.enabled = false;
        }

        _rigidbody2D.isKinematic = false;
        _rigidbody2D.freezeRotation = false;
        _rigidbody2D.gravityScale = 3f;
        _rigidbody2D.velocity = new Vector2(Random.Range(-3f, 3f), -6f);
        _rigidbody2D.angularVelocity = Random.Range(0, 2) == 0 ? 720f : -720f;

        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Hit_Knife, 1f);
        if (LoadRefPrefaps.Ins.PrefabsPool.Hit_knife != null)
        {
            PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool.Hit_knife, TipPosition(), Quaternion.identity);
        }

        Vibrate();
        Invoke("DespawnKnife", 2f);

        if (IsPlayOpen())
        {
            GameController.Ins.StageFail();
        }
    }

    /// <summary>
    /// A coin a knife passes is collected once: it leaves the target and KnifeList.
    /// </summary>
    private void GetCoin(GameObject coin)
    {
        if (!GameController.Ins.KnifeList.Remove(coin))
        {
            return;
        }

        LoadDataPlayer.PlayerData.Coin++;
        LoadDataPlayer.SaveDataPlayer();
        GameController.Ins.ShowCoinHandle(LoadDataPlayer.PlayerData.Coin);
        SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.Get_Coin, 1f);
        if (LoadRefPrefaps.Ins.PrefabsPool.Hit_coin != null)
        {
            PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool.Hit_coin, coin.transform.position,
                Quaternion.identity);
        }

        PrefabsPoolControl.SpawnPool.Despawn(coin.transform);
    }

    private Vector3 TipPosition()
    {
        return transform.TransformPoint(_boxCollider2D.offset + Vector2.up * (_boxCollider2D.size.y * 0.5f));
    }

    private void Vibrate()
    {
        if (PlayerPrefs.GetInt(Config.VibrateKey, 0) == 0)
        {
            Handheld.Vibrate();
        }
    }

    private void DespawnKnife()
    {
        if (_state == KnifeState.Fallen && gameObject.activeInHierarchy)
        {
            PrefabsPoolControl.SpawnPool.Despawn(transform);
        }
    }
}
