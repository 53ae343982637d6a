/*
 * Static debug-logging entry points that take one or two objects; every overload has an empty
 * body, so a call returns without output.
 */
using UnityEngine;

public static class FunctionHelper
{
    public static void ShowDebug(object str)
    {
    }

    public static void ShowDebug(object str, object str2)
    {
    }

    public static void ShowDebugColor(object str, object str2)
    {
    }

    public static void ShowDebugColorRed(object str, object str2)
    {
    }

    public static void ShowDebugColor(object str)
    {
    }

    public static void ShowDebugColorRed(object str)
    {
    }

}
