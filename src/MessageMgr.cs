/*
 * Opens dialog layouts from Resources under the scene's canvas and tracks open message dialogs in
 * a list. Each message it opens is added to the list, and its own close path removes it before
 * destroying the object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MessageMgr
{
    public static MessageMgr Instance = new MessageMgr();

    private List<GameObject> messages = new List<GameObject>();

    // Opens a dialog layout under the scene's Canvas.
    public static GameObject OpenUI(string path)
    {
        GameObject canvas = GameObject.Find("UIRoot/Canvas");
        GameObject prefab = Resources.Load<GameObject>(path);
        // Without a UIRoot/Canvas, the dialog is created at the scene root instead.
        return canvas ? GameObject.Instantiate(prefab, canvas.transform) : GameObject.Instantiate(prefab);
    }

    public void CreateMessageTextureUI(string title, string desc, int[] skinIds, bool showBuy = false, System.Action onBuy = null)
    {
        GameObject obj = OpenUI("Prefab/UI_Message");
        messages.Add(obj);
        obj.transform.Find("BackMask/Title").GetComponent<Text>().text = title;
        obj.transform.Find("BackMask/Desc").GetComponent<Text>().text = desc;
        Transform skins = obj.transform.Find("BackMask/Skins");
        foreach (int id in skinIds)
        {
            // Every id must be in the SkinData table. Each one gets an Image under BackMask/Skins
            // showing the skin's picture, tinted by its EffectColor.
            SkinData skin = GameCache.GetInstance().SkinData[id];
            Image image = new GameObject("Skin" + id).AddComponent<Image>();
            image.transform.SetParent(skins, false);
            image.sprite = Resources.Load<Sprite>(skin.ImageResource);
            image.color = ConstData.HexToColor(skin.EffectColor);
        }
        Button buy = obj.transform.Find("BackMask/BuyButton").GetComponent<Button>();
        // The buy listener is wired even while the button is hidden; onBuy runs first, then the
        // dialog closes.
        buy.gameObject.SetActive(showBuy);
        buy.onClick.AddListener(() =>
        {
            if (onBuy != null)
            {
                onBuy();
            }
            Close(obj);
        });
        obj.transform.Find("BackMask/CloseButton").GetComponent<Button>().onClick.AddListener(() => Close(obj));
    }

    public GameObject CreateRateUs()
    {
        GameObject obj = OpenUI("Prefab/UI_RateUs");
        messages.Add(obj);
        // Returned so the caller can wire its buttons. No close path is set up here, so
        // RemoveMessage is how the dialog leaves the list.
        return obj;
    }

    public void RemoveMessage(GameObject obj)
    {
        messages.Remove(obj);
    }

    private void Close(GameObject obj)
    {
        RemoveMessage(obj);
        GameObject.Destroy(obj);
    }
}
