/*
 * Opens the waiting dialog with a fixed tip text and keeps no handle to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaitingUI
{
    public enum WaiteType
    {
        Start
    }

    public static void CreateWaitingUI(WaiteType type)
    {
        GameObject obj = MessageMgr.OpenUI("Prefab/UI_Waiting");
        obj.transform.Find("BackMask/Tips").GetComponent<Text>().text = "Waiting for players...";
    }
}
