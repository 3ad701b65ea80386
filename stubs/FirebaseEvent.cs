// Stand-in for the analytics service (Firebase): each event is printed through Debug.Log, nothing is sent.
using UnityEngine;

public class FirebaseEvent
{
    static void Send(string eventName, object value)
    {
        Debug.Log("[analytics] " + eventName + (value == null ? "" : " " + value));
    }

    public static void WatchAdsForSkin() { Send("WatchAdsForSkin", null); }
    public static void ChangeSomeSkin(int id) { Send("ChangeSomeSkin", id); }
    public static void FirebaseEvent_ChangeSkin(int id) { Send("ChangeSkin", id); }
    public static void FirebaseEvent_RandomSkin() { Send("RandomSkin", null); }
    public static void FirebaseEvent_RandomTail() { Send("RandomTail", null); }
    public static void ClickAds() { Send("ClickAds", null); }
    public static void ClickSet() { Send("ClickSet", null); }
    public static void SetName(string name) { Send("SetName", name); }
    public static void ClickStart() { Send("ClickStart", null); }
    public static void ClickSkin() { Send("ClickSkin", null); }
    public static void NoAdsSuccess() { Send("NoAdsSuccess", null); }
    public static void FirebaseEvent_BuyApparel(string id) { Send("BuyApparel", id); }
}
