/*
 * Singleton whose Start runs an empty try block with a catch that would log a Firebase dependency
 * error; InitializeFirebase only sets the initialized flag.
 */
using System;
using UnityEngine;

public class GameServices : Singleton<GameServices>
{
    private bool firebaseInitialized;

    private void Start()
    {
        try
        {
        }
        catch (Exception e)
        {
            Debug.LogError("Check Firebase dependencies: " + e.Message);
        }
    }

    private void InitializeFirebase()
    {
        firebaseInitialized = true;
    }
}
