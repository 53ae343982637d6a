// Stand-in for UnityEngine.Application: quit goes to Engine.QuitHandler, OpenURL prints the address.
namespace UnityEngine
{
    public static class Application
    {
        public static string version => "1.0";

        public static void Quit()
        {
            Engine.SendToAll("OnApplicationQuit");
            Engine.QuitHandler?.Invoke(0);
        }

        public static void OpenURL(string url) => System.Console.WriteLine("OpenURL: " + url);
    }
}
