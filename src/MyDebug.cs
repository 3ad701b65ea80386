/*
 * D.Log reaches Unity's log only while MyDebug.isShow is true, and it is false by default.
 */
using UnityEngine;

public class MyDebug
{
    public static bool isShow;
}

public class D
{
    public static void Log(string msg)
    {
        if (MyDebug.isShow)
        {
            Debug.Log(msg);
        }
    }
}
