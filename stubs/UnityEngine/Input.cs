// Stand-in for UnityEngine.Input: one finger (mouse button 0 and touch 0) and the Back key, set by the host's touch/drag/release/back commands.
namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None = 0, Escape = 27 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static bool pendingDown, pendingUp, held, downThisFrame, upThisFrame;
        static KeyCode pendingKey, keyThisFrame;
        static Vector3 hostPos, framePos, lastPos;
        static TouchPhase phase;

        public static Vector3 mousePosition => framePos;

        public static bool GetMouseButtonDown(int button) => button == 0 && downThisFrame;
        public static bool GetMouseButtonUp(int button) => button == 0 && upThisFrame;
        public static bool GetMouseButton(int button) => button == 0 && held && !upThisFrame;

        public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && key == keyThisFrame;
        /// <summary>
        /// In Unity, GetKey stays true on every frame while the key is held; this stub returns
        /// GetKeyDown, so it is true only on the one frame a key sent by HostKeyDown is applied.
        /// </summary>
        public static bool GetKey(KeyCode key) => GetKeyDown(key);

        public static int touchCount => held ? 1 : 0;

        public static Touch GetTouch(int index)
        {
            if (!held || index != 0) throw new System.ArgumentException("Index out of bounds.");
            // Unity's tapCount counts quick repeated taps; here tapCount is always 1 and fingerId
            // always 0.
            return new Touch
            {
                fingerId = 0,
                position = new Vector2(framePos.x, framePos.y),
                deltaPosition = new Vector2(framePos.x - lastPos.x, framePos.y - lastPos.y),
                deltaTime = Time.unscaledDeltaTime,
                tapCount = 1,
                phase = phase
            };
        }

        public static Touch[] touches => held ? new[] { GetTouch(0) } : new Touch[0];

        public static void HostTouch(Vector3 screenPos)
        {
            hostPos = screenPos;
            pendingDown = true;
            pendingUp = false;
        }

        public static void HostDrag(Vector3 screenPos) => hostPos = screenPos;

        public static void HostRelease() => pendingUp = true;

        public static void HostKeyDown(KeyCode key) => pendingKey = key;

        internal static void BeginFrame()
        {
            lastPos = framePos;
            keyThisFrame = pendingKey;
            pendingKey = KeyCode.None;
            if (pendingDown)
            {
                pendingDown = false;
                held = true;
                downThisFrame = true;
                phase = TouchPhase.Began;
                framePos = lastPos = hostPos;
            }
            else if (held && pendingUp)
            {
                pendingUp = false;
                upThisFrame = true;
                phase = TouchPhase.Ended;
                framePos = hostPos;
            }
            else
            {
                pendingUp = false;
                framePos = hostPos;
                if (held) phase = framePos != lastPos ? TouchPhase.Moved : TouchPhase.Stationary;
            }
        }

        internal static void EndFrame()
        {
            downThisFrame = false;
            keyThisFrame = KeyCode.None;
            if (upThisFrame) held = false;
            upThisFrame = false;
        }

        internal static void Reset()
        {
            hostPos = framePos = lastPos = Vector3.zero;
            pendingKey = keyThisFrame = KeyCode.None;
        }
    }
}
