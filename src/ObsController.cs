/*
 * Puts a pooled obstacle or coin back into an enabled, kinematic collider state and swaps its
 * sprite. InitObs depends on the components that Awake caches.
 */
using UnityEngine;

public class ObsController : MonoBehaviour
{
    private BoxCollider2D _boxCollider2D;
    private Rigidbody2D _rigidbody2D;

    private void Awake()
    {
        _boxCollider2D = GetComponent<BoxCollider2D>();
        _rigidbody2D = GetComponent<Rigidbody2D>();
    }

    public void InitObs()
    {
        _boxCollider2D.enabled = true;
        _rigidbody2D.isKinematic = true;
    }

    public void SetSpriteObs()
    {
        GetComponentInChildren<SpriteRenderer>().sprite = GameController.Ins.SpriteObs();
    }
}
