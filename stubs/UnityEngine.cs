// Stand-in for the Unity engine, the host that runs the game; it is not rebuilt here. Only
// Debug.LogError, the one member the log classes call, is given, and it writes to standard error.
namespace UnityEngine
{
    public static class Debug
    {
        public static void LogError(object message)
        {
            System.Console.Error.WriteLine(message);
        }
    }
}
