// Stands in for the Unity engine: AndroidJavaObject. There is no Android: a call is printed, and
// the activity's gameExit ends the app.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            DeviceLog.Write("android: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
            if (className.EndsWith(".currentActivity") && methodName == "gameExit")
            {
                FrameDriver.Quit = true;
            }
        }
    }
}
