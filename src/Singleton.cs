/*
 * Instance returns the component of type T. It uses the one stored at Awake; otherwise it finds
 * one in the loaded scenes; otherwise it creates a GameObject that survives scene loads and adds a
 * new T. Subclasses put their start-up work in OnAwake because Awake is private here.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            if (instance == null)
            {
                GameObject singletonObject = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(singletonObject);
                instance = singletonObject.AddComponent<T>();
            }
            return instance;
        }
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this as T;
        }
        OnAwake();
    }

    protected virtual void OnAwake()
    {
    }
}
