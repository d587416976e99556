// Stands in for the Unity engine: Animator; it prints the state it plays.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public void Play(string stateName)
        {
            DeviceLog.Write("animator " + name + ": " + stateName);
        }
    }
}
