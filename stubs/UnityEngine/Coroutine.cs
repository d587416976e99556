// Stands in for the Unity engine: a running coroutine, resumed by the frame driver.
using System.Collections;

namespace UnityEngine
{
    public class Coroutine
    {
        private readonly IEnumerator routine;
        private int frame;
        private double wakeAt;
        internal bool done;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }

        // null waits for the next frame, WaitForSeconds for that much game time.
        internal bool Due => FrameDriver.frame > frame && FrameDriver.time >= wakeAt - 1e-6;

        internal void Step()
        {
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }
            frame = FrameDriver.frame;
            wakeAt = routine.Current is WaitForSeconds wait ? FrameDriver.time + wait.seconds : 0;
        }
    }
}
