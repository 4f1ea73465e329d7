using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The knife icon of the in-game counter; it animates when its knife is thrown. Pooled icons come
/// back showing an unused knife, as the Animator's first state shows them.
/// </summary>
public class IconKnifeUi : MonoBehaviour
{
    private Animator _animator;
    private Image _image;
    private Sprite _spriteIdle;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _image = GetComponent<Image>();
        _spriteIdle = _image.sprite;
    }

    private void OnEnable()
    {
        _image.sprite = _spriteIdle;
        _animator.Play("Idle", 0, 0);
    }

    public void SetAnimatorPlay()
    {
        // Restarts the used-knife clip from its first frame.
        _animator.Play("Use", 0, 0);
    }
}
