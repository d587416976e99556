// Stands in for the Unity engine: Input, fed by the host through Hold, Release and Press.
namespace UnityEngine
{
    public static class Input
    {
        private static bool held;
        private static bool wasHeld;
        private static bool releasedThisFrame;
        private static KeyCode? pressed;
        private static KeyCode? pressedThisFrame;

        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// The button argument is ignored, so every button reads the one held state; Unity tracks
        /// each button apart.
        /// </summary>
        public static bool GetMouseButton(int button) => held;
        public static bool GetMouseButtonUp(int button) => releasedThisFrame;
        public static bool GetKeyDown(KeyCode key) => pressedThisFrame == key;

        public static void Hold(Vector3 position)
        {
            held = true;
            mousePosition = position;
        }

        public static void Release()
        {
            held = false;
        }

        public static void Press(KeyCode key)
        {
            pressed = key;
        }

        internal static void NextFrame()
        {
            releasedThisFrame = wasHeld && !held;
            wasHeld = held;
            pressedThisFrame = pressed;
            pressed = null;
        }
    }
}
