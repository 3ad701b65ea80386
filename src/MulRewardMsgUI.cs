/*
 * Opens the reward dialog showing the amount, so a reward of 50 reads "Double reward: +50"; its
 * close button destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MulRewardMsgUI
{
    public static void CreateMulRewardMsg(int reward)
    {
        GameObject obj = MessageMgr.OpenUI("Prefab/UI_MulReward");
        obj.transform.Find("BackMask/Reward").GetComponent<Text>().text = "Double reward: +" + reward;
        obj.transform.Find("BackMask/CloseButton").GetComponent<Button>().onClick.AddListener(() => GameObject.Destroy(obj));
    }
}
