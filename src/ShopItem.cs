/*
 * Builds one shop cell for a skin and decides which unlock badge it shows. Awake looks up the
 * child objects by name, and Init must run after it: Init resets every badge, then picks one from
 * the skin's unlock type. Init stores skinData and shopPanel, which the click handlers use later.
 * Clicks go to the shop panel, to the in-app payment for the current platform, or to a rewarded
 * video.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ShopItem : MonoBehaviour , IPointerClickHandler
{
    private Image mainImg;

    private GameObject newImg;
    //购买

    private GameObject priceObj;
    //海外购买按钮

    private Button forsaleBtn;

    //文本描述

    private GameObject descObj;

    //广告按钮

    private Button watchAds;

    private Text priceTxt;

    //选中边框

    private GameObject selectImg;


    private SkinData skinData;

    private ShopPanel shopPanel;

    /// <summary>
    /// Set only by Init; the shown code never reads it.
    /// </summary>
    [HideInInspector]
    public bool isUnlock;
    //解锁

    private void Awake()
    {
        // transform.Find returns null for a missing child, so any renamed child makes Awake throw
        // here.
        newImg = transform.Find("New").gameObject;

        priceObj = transform.Find("Price").gameObject;
        forsaleBtn = transform.Find("ForSale").GetComponent<Button>();
        descObj = transform.Find("Desc").gameObject;
        priceTxt = priceObj.transform.Find("desc").GetComponent<Text>();

        selectImg = transform.Find("Select").gameObject;

        mainImg = transform.Find("Image").GetComponent<Image>();
        watchAds = transform.Find("WatchAds").GetComponent<Button>();
    }

    /// <summary>
    /// The desc text is used only by the Grad and NoAds cases; the other unlock types build their
    /// own text.
    /// </summary>
    public void Init(Sprite image, Color color, bool isNew, bool isUnlock, float price, SkinData skinData, ShopPanel panel, string desc = "")
    {
        mainImg.overrideSprite = image;
        mainImg.color = color;
        this.skinData = skinData;
        selectImg.SetActive(false);
        shopPanel = panel;
        this.isUnlock = isUnlock;
        if (isNew)
        {
            newImg.SetActive(true);
        }
        else {
            newImg.SetActive(false);
        }
        
        // All four badges are hidden first, so an item that Init sets up again does not keep the
        // badge from its last skin.
        priceObj.SetActive(false);
        descObj.SetActive(false);
        watchAds.gameObject.SetActive(false);
        forsaleBtn.gameObject.SetActive(false);
        // Unlocked items keep the given colour and show no badge at all.
        if (isUnlock)
        {
            return;
        }

        mainImg.color = ConstData.HexToColor("515151FF");
        // Init can run more than once on the same item, so old listeners are removed first;
        // otherwise one click would start several payments or videos.
        watchAds.onClick.RemoveAllListeners();
        forsaleBtn.onClick.RemoveAllListeners();
        // Any unlock type not listed here leaves the item grey with no badge.
        switch ((ConstData.UnlockType)skinData.UnlockType)
        {
            case ConstData.UnlockType.LookAdvertising://幸运转盘
            case ConstData.UnlockType.Achievement://宝箱
            case ConstData.UnlockType.Gold://金币
            case ConstData.UnlockType.DefaultUse://钻石
                priceObj.SetActive(true);
                priceTxt.text = price.ToString();
                break;
            case ConstData.UnlockType.Buy://海外内购
                forsaleBtn.gameObject.SetActive(true);
                // For example, a price of 1.99 shows as "$1.99".
                forsaleBtn.GetComponentInChildren<Text>().text = "$" + price.ToString();
                forsaleBtn.onClick.AddListener(SaleClick);
                break;
            case ConstData.UnlockType.Grad://大奖赛兑换优惠券
            case ConstData.UnlockType.NoAds://vip等级
                // Gold background and no icon, so the text is stretched to the left edge.
                descObj.GetComponent<Image>().color = ConstData.HexToColor("FFA800FF");
                descObj.transform.Find("desc").GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
                descObj.transform.Find("Image").gameObject.SetActive(false);
                SetItemDesc(desc);
                break;
            case ConstData.UnlockType.Timer://广告解锁
                watchAds.gameObject.SetActive(true);
                CanClickWatchAds();
                // The label reads the remaining count from the account cache; for example, 3
                // becomes "3 Ads Left".
                watchAds.GetComponentInChildren<Text>().text = GameAccountCahche.GetInstance().GameCacheInfo.GetTimeUnlockEffectInfo(skinData.id).needWatchAdsCount + " Ads Left";
                watchAds.onClick.AddListener(WatchAdsBtnClick);
                break;
            case ConstData.UnlockType.KillCount://kill玩家
                // Shows progress as current/target; for example, 12 kills toward 50 shows as
                // "12/50".
                SetAchieveItem("Store_icon_kill", string.Format("{0}/{1}", GameAccountCahche.GetInstance().GameCacheInfo.killPlayerCount.ToString(), price.ToString()));
                break;
            case ConstData.UnlockType.GrossPts://分数解锁
                SetAchieveItem("Store_icon_Pts", string.Format("{0}/{1}",  SetNumToKStyle(GameAccountCahche.GetInstance().GameCacheInfo.grossPts), SetNumToKStyle(price)));
                break;
            case ConstData.UnlockType.WinCount://胜利局数解锁
                SetAchieveItem("Store_icon_win", string.Format("{0}/{1}", GameAccountCahche.GetInstance().GameCacheInfo.winCount.ToString(), price.ToString()));
                break;
        }
        // This runs for every locked item, including the Timer case, so the watch-ads button
        // leaves Init disabled until CanClickWatchAds is called again.
        CanNotClickWatchAds();
    }

    /// <summary>
    /// 设置成就解锁的item
    /// </summary>
    /// <param name="sprite"></param>
    /// <param name="desc"></param>
    private void SetAchieveItem(string sprite, string desc)
    {
        descObj.GetComponent<Image>().color = ConstData.HexToColor("34D7EDFF");
        // The 50-unit left inset leaves room for the icon placed beside the text.
        descObj.transform.Find("desc").GetComponent<RectTransform>().offsetMin = new Vector2(50, 0);
        // The sprite path is relative to a Resources folder, under its UI subfolder.
        descObj.transform.Find("Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/" + sprite);
        descObj.transform.Find("Image").GetComponent<Image>().SetNativeSize();
        descObj.transform.Find("Image").gameObject.SetActive(true);
        SetItemDesc(desc);
    }

    /// <summary>
    /// Values below 1000 are returned unchanged; larger ones are divided by 1000 and given a "k",
    /// so 2500 becomes "2.5k" and 1000 becomes "1k".
    /// </summary>
    private string SetNumToKStyle(float num)
    {
        if (num < 1000)
        {
            return num.ToString();
        }
        else {
            return (num / 1000f).ToString() + "k";
        }
    }

    /// <summary>
    /// 设置item描述
    /// </summary>
    /// <param name="desc"></param>
    private void SetItemDesc(string desc)
    {
        priceObj.SetActive(false);
        descObj.SetActive(true);
        watchAds.gameObject.SetActive(false);
        descObj.GetComponentInChildren<Text>().text = desc;
    }

    private void SaleClick()
    {
        SoundManage.GetInstance().PlayerSound(gameObject, "Click1", false);
        // PayCode is indexed by skin id; on platforms other than Android and iPhone, the click
        // only logs.
        Debug.Log(GameCache.GetInstance().PayCode[skinData.id]);
        if (Application.platform == RuntimePlatform.Android)
        {
            Google_InApp_billing.Instatce.Pay(GameCache.GetInstance().PayCode[skinData.id], "0");
        }else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Apple_InApp.Instatce().Pay(GameCache.GetInstance().PayCode[skinData.id]);
        }
    }

    private void WatchAdsBtnClick(){
        SoundManage.GetInstance().PlayerSound(gameObject, "Click1", false);
        if (ConstData.IsUseSDK)
        {
            FirebaseEvent.WatchAdsForSkin();
        }
        ADSManage.GetInstance().ShowVideoIgnorePay(null);
    }

    //展示选中图片
    public void ShowSelectImg()
    {
        selectImg.SetActive(true);
    }

    //隐藏选中图片
    public void HideSelectImg()
    {
        selectImg.SetActive(false);
    }

    public SkinData GetSkinData()
    {
        return skinData;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicking clears the New badge only on this object; the next Init sets it again from
        // isNew.
        if (newImg.activeSelf)
        {
            newImg.SetActive(false);
        }
        shopPanel.OnShopItemClick(this, skinData.SkinTips, true);
    }

    //可以点击观看广告
    public void CanClickWatchAds(){
        watchAds.enabled = true;
    } 

    //不可点击观看广告
    public void CanNotClickWatchAds(){
        watchAds.enabled = false;
    }

    /// <summary>
    /// No count is decremented here: another video is requested, and the label rereads the
    /// remaining count from the account cache.
    /// </summary>
    public void ReduceWatchAdsCount(){
        //请求广告
        ADSManage.GetInstance().RequestVideo();
        watchAds.GetComponentInChildren<Text>().text = GameAccountCahche.GetInstance().GameCacheInfo.GetTimeUnlockEffectInfo(skinData.id).needWatchAdsCount + " Ads Left";
    }
}
