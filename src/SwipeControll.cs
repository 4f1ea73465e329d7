/*
 * Turns mouse input or the first touch into gesture flags that last one frame, read through a
 * static instance set in Awake. Each Update clears the flags, records a start point on press and
 * measures the drag from it. Once the drag exceeds 125 pixels, it picks a direction by the larger
 * axis and resets, so one swipe fires for a single frame. Tap is true only on the frame a press
 * begins.
 */
using UnityEngine;
public class SwipeControll : MonoBehaviour
{
    public static SwipeControll Ins;

    private bool _tap, _swipeLeft, _swipeRight,_swipeUp, _swipeDown;   

    private bool _isDragging = false;

    private Vector2 _startTouch, _swipeDelta;

    public Vector2 SwipeDelta { get { return _swipeDelta; } }

    private void Awake()
    {
        Ins = this;
    }

    private void Update()
    {
        // Flags hold for one frame only, so readers must poll every frame.
        _tap = _swipeLeft = _swipeRight = _swipeUp =_swipeDown = false;

        if (Input.GetMouseButtonDown(0))
        {
            _isDragging = true;
            _tap = true;
            _startTouch = Input.mousePosition;

        }
        else if (Input.GetMouseButtonUp(0)) 
        {
            _isDragging = false;
            Reset();
        }

        // Touch is handled after the mouse, so when both start in one frame, the touch position
        // becomes the start point.
        if (Input.touches.Length > 0)
        {
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                _isDragging = true;
                _tap = true;
                _startTouch = Input.touches[0].position;
            }
            else if(Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled)
            {
                _isDragging = false;
                Reset();
            }
        }

        _swipeDelta = Vector2.zero;
        if (_isDragging)
        {
            if (Input.touches.Length > 0)
                _swipeDelta = Input.touches[0].position - _startTouch;

            else if (Input.GetMouseButton(0))
                _swipeDelta = (Vector2)Input.mousePosition - _startTouch;
        }

        // Example: a delta of (-200, 80) has magnitude about 215, and |x| is larger, with x
        // negative, so SwipeLeft is set. When |x| equals |y|, the vertical branch wins.
        if (_swipeDelta.magnitude > 125)
        {
            float x = _swipeDelta.x;
            float y = _swipeDelta.y;
            if(Mathf.Abs(x) > Mathf.Abs(y))
            {
                if (x < 0)
                {
                    _swipeLeft = true;
                }
                else
                {
                    _swipeRight = true;
                }
            }
            else
            {
                if(y < 0)
                {
                    _swipeDown = true;
                }
                else
                {
                    _swipeUp = true;
                }
            }
            
            // Ending the drag here means further movement fires nothing until a new press begins.
            Reset();
        }
    }

    private void Reset()
    {
        _startTouch =_swipeDelta = Vector2.zero;
        _isDragging = false;
    }

    public bool SwipeLeft
    {
        get
        {
            return _swipeLeft;
        }
    }
    public bool SwipeRight
    {
        get
        {
            return _swipeRight;
        }
    }
    public bool SwipeUp
    {
        get
        {
            return _swipeUp;
        }
    }
    public bool SwipeDown
    {
        get
        {
            return _swipeDown;
        }
    }
    public bool Tap
    {
        get
        {
            return _tap;
        }
    }
}
