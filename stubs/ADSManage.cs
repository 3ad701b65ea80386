// Stand-in for the ad service: RequestVideo loads one video, ShowVideoIgnorePay plays it to its end. No real ads.
using UnityEngine;

public class ADSManage
{
    static ADSManage instance;
    bool isVideoLoaded;

    public static ADSManage GetInstance()
    {
        if (instance == null)
        {
            instance = new ADSManage();
        }
        return instance;
    }

    public void RequestVideo()
    {
        isVideoLoaded = true;
        Debug.Log("[ads] video loaded");
    }

    public void ShowVideoIgnorePay(System.Action callback)
    {
        if (!isVideoLoaded)
        {
            Debug.Log("[ads] no video loaded");
            return;
        }
        isVideoLoaded = false;
        Debug.Log("[ads] video watched to its end");
        if (callback != null)
        {
            callback();
        }
        // The reward reaches an open shop through this flag; ShopPanel.Update acts on it.
        if (ShopPanel.Instance)
        {
            ShopPanel.Instance.AdsIsFinish = true;
        }
    }
}
