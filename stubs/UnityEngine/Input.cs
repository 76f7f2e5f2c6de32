// Stand-in for UnityEngine.Input: values the host sets (pointer, accelerometer) and one touch that
// PlayerLoop.Press makes: Began during the press frame, Ended during the next one, then none.
using System;

namespace UnityEngine
{
    public static class Input
    {
        enum Pointer { Up, Down, Ended }
        static Pointer s_Pointer;

        public static Vector3 acceleration { get; set; }
        public static Vector3 mousePosition { get; set; }

        public static int touchCount => s_Pointer == Pointer.Up ? 0 : 1;

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= touchCount)
                throw new ArgumentException("Index out of bounds.");
            return new Touch { phase = s_Pointer == Pointer.Down ? TouchPhase.Began : TouchPhase.Ended, position = mousePosition };
        }

        public static bool GetMouseButtonDown(int button) => button == 0 && s_Pointer == Pointer.Down;

        internal static void PressDown() => s_Pointer = Pointer.Down;

        internal static void NextFrame() => s_Pointer = s_Pointer == Pointer.Down ? Pointer.Ended : Pointer.Up;

        internal static void Reset()
        {
            s_Pointer = Pointer.Up;
            acceleration = mousePosition = Vector3.zero;
        }
    }
}
