/*
 * Opens the mode dialog. Choosing a mode stores it in CreateGame.GameMode, sets IsShowModeNew,
 * refreshes the start screen's skin and closes the dialog; every close puts the start buttons
 * back.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameModesUI
{
    // One button per mode, named as the mode (BackMask/Solo, Normal, Chicken), and a close button.
    public static void CreateGameModesUI()
    {
        GameObject obj = MessageMgr.OpenUI("Prefab/UI_GameModes");
        foreach (ConstData.GameMode mode in System.Enum.GetValues(typeof(ConstData.GameMode)))
        {
            // A fresh local for each pass, so each listener keeps its own mode instead of sharing
            // the loop variable.
            ConstData.GameMode choice = mode;
            obj.transform.Find("BackMask/" + choice).GetComponent<Button>().onClick.AddListener(() =>
            {
                CreateGame.GameMode = choice;
                GameAccountCahche.GetInstance().GameCacheInfo.IsShowModeNew = true;
                StartUI.Instance().SetStartSkin();
                Close(obj);
            });
        }
        obj.transform.Find("BackMask/CloseButton").GetComponent<Button>().onClick.AddListener(() => Close(obj));
    }

    private static void Close(GameObject obj)
    {
        StartUI.Instance().ShowBtn();
        GameObject.Destroy(obj);
    }
}
