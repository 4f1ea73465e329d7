// Stand-in for Unity's Input (mouse button 0, mouse position and touches). There is no device:
// the host queues presses with Input.Tap / Input.Drag, and each frame (in Engine.FixedUpdate,
// before the scripts' Update) the next queued state becomes the current one. A press shows as
// both the mouse and the first touch, as on a phone.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private struct PointerFrame
        {
            public bool Down, Held, Up, OverButton;
            public Vector2 Position;
            public TouchPhase Phase;
        }

        private static readonly Queue<PointerFrame> Pending = new Queue<PointerFrame>();
        private static bool _active;
        private static PointerFrame _now;
        private static Touch[] _touches = new Touch[0];
        private static Vector3 _mousePosition;

        static Input()
        {
            Engine.FixedUpdate += Advance;
            Engine.Resetting += Clear;
        }

        /// <summary>A press on the next frame and its release on the frame after, at that screen
        /// position; overButton: the pointer is over a UI button meanwhile.</summary>
        public static void Tap(Vector2 screenPosition, bool overButton = false)
        {
            Queue(screenPosition, true, true, false, TouchPhase.Began, overButton);
            Queue(screenPosition, false, false, true, TouchPhase.Ended, overButton);
        }

        /// <summary>A press at <c>from</c>, a frame moved to <c>to</c>, then the release there.</summary>
        public static void Drag(Vector2 from, Vector2 to)
        {
            Queue(from, true, true, false, TouchPhase.Began, false);
            Queue(to, false, true, false, TouchPhase.Moved, false);
            Queue(to, false, false, true, TouchPhase.Ended, false);
        }

        /// <summary>True while a press queued as over a button is in progress (EventSystem reads it).</summary>
        public static bool PointerOverButton
        {
            get { return _active && _now.OverButton; }
        }

        public static Vector3 mousePosition
        {
            get { return _mousePosition; }
        }

        public static Touch[] touches
        {
            get { return _touches; }
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && _active && _now.Down;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && _active && _now.Held;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && _active && _now.Up;
        }

        private static void Queue(Vector2 position, bool down, bool held, bool up, TouchPhase phase, bool overButton)
        {
            Pending.Enqueue(new PointerFrame
            {
                Down = down, Held = held, Up = up, OverButton = overButton, Position = position, Phase = phase
            });
        }

        private static void Advance()
        {
            _active = Pending.Count > 0;
            if (!_active)
            {
                _touches = new Touch[0];
                return;
            }
            _now = Pending.Dequeue();
            _mousePosition = _now.Position;
            _touches = new[] { new Touch { position = _now.Position, phase = _now.Phase } };
        }

        private static void Clear()
        {
            Pending.Clear();
            _active = false;
            _touches = new Touch[0];
            _mousePosition = Vector3.zero;
        }
    }
}
