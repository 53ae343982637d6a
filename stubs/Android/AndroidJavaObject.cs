// Stand-in for UnityEngine.AndroidJavaClass/AndroidJavaObject and the phone side they reach: the current activity answers reward-video and exit calls.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        const string Activity = "currentActivity";
        readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            // Only the name is kept and args are ignored; Unity's constructor creates the Java
            // object, which this stub never does.
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            if (className != Activity)
            {
                Debug.Log("Android: " + methodName);
                return;
            }
            switch (methodName)
            {
                case "ShowRewardVideo":
                    bool noAds = string.Equals(Environment.GetEnvironmentVariable("GAME_ADS"), "off", StringComparison.OrdinalIgnoreCase);
                    AnswerNextFrame(noAds ? "LoadRewardVideoFailed" : "WatchVideoFinished");
                    break;
                case "ExitGame":
                    Engine.QuitHandler?.Invoke(0);
                    break;
                default:
                    Debug.Log("Android: " + methodName);
                    break;
            }
        }

        public T GetStatic<T>(string fieldName)
        {
            // Only currentActivity read as AndroidJavaObject is answered, and any other field
            // gives the type's default. Unity instead reads the Java static field.
            if (fieldName == Activity && typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(Activity);
            return default;
        }

        public void Dispose()
        {
        }

        static void AnswerNextFrame(string message)
        {
            System.Action answer = null;
            answer = () =>
            {
                Engine.OnFrameTick -= answer;
                var receiver = FindReceiver(message);
                if (receiver != null) receiver.SendMessage(message);
            };
            Engine.OnFrameTick += answer;
        }

        static GameObject FindReceiver(string method)
        {
            foreach (var go in Engine.AllLive())
            {
                foreach (var component in go.GetComponents<MonoBehaviour>())
                {
                    if (component != null && component.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance) != null) return go;
                }
            }
            return null;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
