/*
 * Runs a shop screen where the player browses, previews and equips skins, tails and apparel, one
 * tab at a time, with each tab split into sections by how an item unlocks. Opening a tab goes
 * through one of the tab handlers, which finds newly earned items with GetNewUnlock, grants them
 * and rebuilds every section in OnButtonClick, then restores the preview of what is equipped with
 * SetDefaultEffect. Clicking a cell goes through OnShopItemClick, which either equips an unlocked
 * item and writes it to the account cache, or only previews a locked one. Owned lists, equipped
 * ids and random flags live in the shared account cache singleton, and the panel keeps local
 * copies of the random flags plus the selected item and the current tab. A finished ad is reported
 * by setting AdsIsFinish, which Update turns into one watch-count step on the selected item.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShopPanel : MonoBehaviour
{
    /// <summary>
    /// Points at the most recently awakened panel; Awake assigns it and nothing in this class
    /// clears it.
    /// </summary>
    public static ShopPanel Instance;
    private Button closeBtn;
    private Button skinBtn;
    private Button tailBtn;
    /// <summary>
    /// Shared first-section button: in the skin and tail tabs it switches to random mode, in the
    /// apparel tab it unequips. ShowParent rebinds its listener and icon each time a tab is built.
    /// </summary>
    private Button randomOrUnequipBtn;
    private Button apparelBtn;

    private Transform contentParent;
    private Transform randomParent;
    private Transform gradeParent;
    private Transform AdsParent;
    private Transform giftParent;
    private Transform achieveParent;
    private Transform forsaleParent;

    private GameObject roleImg;
    private GameObject roleObj;
    private GameObject randomObj;
    private GameObject apparelObj;

    private GameObject role;
    private GameObject hanger;
    private Image showTail;
    private Text killCount;
    private Text ptsCount;
    private Text winCount;
    private Text unlockDesc;
    /// <summary>
    /// Height of one row of item cells; CreateItemPrefab sizes each section as rows of three cells
    /// times this value.
    /// </summary>
    private float itemHeight = 225f;

    /// <summary>
    /// Cell last clicked or auto-selected during a rebuild. OnShopItemClick clears its marker
    /// before moving the selection, and ReduceSelectedWatchAdsNum acts on it.
    /// </summary>
    private ShopItem selectedItem;
    /// <summary>
    /// Items of the current tab's type that GetNewUnlock found earned; OnButtonClick grants them
    /// and flags their cells as new.
    /// </summary>
    private List<SkinData> newUnlockEffect;
    private List<RectTransform> timerUnlockEffect;

    /// <summary>
    /// Which tab is built. Each tab handler returns at once if its own flag is already set, so
    /// clearing a flag is how a rebuild is forced.
    /// </summary>
    private bool isSkinShow = false;
    private bool isTailShow = false;
    private bool isAparelShow = false;

    /// <summary>
    /// Local copies of the random-skin and random-tail choices, loaded from the account cache in
    /// Awake and written back together with the cache whenever they change.
    /// </summary>
    private bool isRandomSkin = false;
    private bool isRandomTail = false;
    /// <summary>
    /// Set by the unequip button and cleared when an unlocked apparel item is equipped;
    /// ShowMainEffect takes it as the unequipped switch in the apparel tab.
    /// </summary>
    private bool isUnequipApparel = false;

    /// <summary>
    /// Model id of the preview character now instantiated, so SetAppearance rebuilds the character
    /// only when a skin needs another model.
    /// </summary>
    private int curModelID = 0;

    /// <summary>
    /// Raised to true when an ad finishes; this class only clears it, in Update, after applying the
    /// step to the selected item.
    /// </summary>
    public bool AdsIsFinish = false;
    /// <summary>
    /// Resolves every child by its hierarchy path, so renaming or moving any of these objects makes
    /// Find return null and the chained GetComponent or gameObject call throw. Unity runs Awake
    /// before Start, which uses the buttons and texts found here.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        newUnlockEffect = new List<SkinData>();
        timerUnlockEffect = new List<RectTransform>();
        closeBtn = transform.Find("BackMask/CloseButton").GetComponent<Button>();
        skinBtn = transform.Find("BackMask/SkinButton").GetComponent<Button>();
        tailBtn = transform.Find("BackMask/TailButton").GetComponent<Button>();
        apparelBtn = transform.Find("BackMask/ApparelButton").GetComponent<Button>();
        contentParent = transform.Find("BackMask/Scroll View/Viewprot/Content");
        gradeParent = contentParent.Find("Grade");
        randomParent = contentParent.Find("Random");
        randomOrUnequipBtn = randomParent.Find("randomOrUnequipBtn").GetComponent<Button>();
        AdsParent = contentParent.Find("Ads");
        giftParent = contentParent.Find("Gift");
        achieveParent = contentParent.Find("Achieve");
        forsaleParent = contentParent.Find("Forsale");

        roleImg = transform.Find("BackMask/RoleImage").gameObject;
        roleObj = transform.Find("BackMask/RoleObj").gameObject;
        hanger = roleObj.transform.Find("Skin/Hanger").gameObject;
        randomObj = roleObj.transform.Find("Skin/Random").gameObject;
        apparelObj = roleObj.transform.Find("Skin/Apparel").gameObject;


        showTail = transform.Find("BackMask/Tail").GetComponent<Image>();
        killCount = transform.Find("BackMask/Achievement/Kill/num").GetComponent<Text>();
        ptsCount = transform.Find("BackMask/Achievement/Pts/num").GetComponent<Text>();
        winCount = transform.Find("BackMask/Achievement/Win/num").GetComponent<Text>();

        unlockDesc = transform.Find("BackMask/UnlockDesc/desc").GetComponent<Text>();

        // The tab handlers and SetDefauseSelectItem read these flags to decide whether to show the
        // random view instead of the equipped item.
        isRandomSkin = GameAccountCahche.GetInstance().GameCacheInfo.isRandomSkin;
        isRandomTail = GameAccountCahche.GetInstance().GameCacheInfo.isRandomTail;


        // Registers a watch-ads counter for each timer-unlocked item that has none yet and is not
        // owned, starting at the item's Num; items already tracked keep their partial count.
        foreach (KeyValuePair<int, SkinData> kv in GameCache.GetInstance().SkinData)
        {
            // The item must not be in SkinList, TailEffectList or ApparelList. SkinList counts for
            // tails too, because Start moves tail ids out of SkinList.
            if (kv.Value.UnlockType == (int)ConstData.UnlockType.Timer && !GameAccountCahche.GetInstance().GameCacheInfo.IsHaveTimeUnlockEffect(kv.Key)
                && !GameAccountCahche.GetInstance().GameCacheInfo.SkinList.Contains(kv.Key) && !GameAccountCahche.GetInstance().GameCacheInfo.TailEffectList.Contains(kv.Key)
                && !GameAccountCahche.GetInstance().GameCacheInfo.ApparelList.Contains(kv.Key))
            {
                GameAccountCahche.GetInstance().GameCacheInfo.TimeUnlockEffectList.Add(new GameCacheInfo.TimeUnlockEffect { id = kv.Key, needWatchAdsCount = (int)kv.Value.Num });
            }
        }

        // Builds the preview character for the saved model before any tab opens, since every
        // preview view toggles the role object set there.
        CreteRole(GameAccountCahche.GetInstance().GameCacheInfo.CurModelID);
    }

    /// <summary>
    /// Instantiates the model's prefab from Resources under RoleObj/Skin, names it Character so the
    /// later lookups of Skin/Character find it, and resets its local transform to the preview
    /// anchor.
    /// </summary>
    private void CreteRole(int modelID)
    {
        curModelID = modelID;
        ModelData data = GameCache.GetInstance().ModelData[modelID];
        role = GameObject.Instantiate(Resources.Load(data.Resouce)) as GameObject;
        role.name = "Character";
        role.transform.SetParent(roleObj.transform.Find("Skin"));
        role.transform.localPosition = Vector3.zero;
        role.transform.localRotation = Quaternion.Euler(Vector3.zero);
        role.transform.localScale = Vector3.one;
        // Physics components and the EatBox child are removed so the preview copy is display only;
        // Destroy takes effect at the end of the frame.
        Destroy(role.GetComponent<Rigidbody>());
        Destroy(role.GetComponent<CapsuleCollider>());
        Destroy(role.transform.Find("Character/EatBox").gameObject);
        // Puts the skin mesh and the apparel child on layer 5, Unity's built-in UI layer; only
        // these two children are moved, not the whole hierarchy.
        role.transform.Find(ConstData.ModelSkin).gameObject.layer = 5;
        role.transform.Find(ConstData.ApparelEffect).gameObject.layer = 5;
    }
    /// <summary>
    /// Wires the buttons, fills the stat texts and sorts tail ids into their own list, using the
    /// references Awake has found.
    /// </summary>
    private void Start()
    {
        // Closing hands control back to the start screen along with the random-skin choice, resets
        // the other players' skins and destroys the panel.
        closeBtn.onClick.AddListener(() =>
        {
            SoundManage.GetInstance().PlayerSound(this.gameObject, "Click1");
            StartUI.Instance().ShowStartUI(isRandomSkin);
            PlayerManage.Instance.ResetOtherPlayerSkin();
            Destroy(this.gameObject);
        });
        skinBtn.onClick.AddListener(() =>
        {
            OnSkinBtnClick(true);
        });
        tailBtn.onClick.AddListener(() =>
        {
            OnTailBtnClick(true);
        });
        apparelBtn.onClick.AddListener(() =>
        {
            OnAparelBtnClick(true);
        });
        // ShowParent removes this listener and adds a tab-specific one whenever a tab is built, so
        // this binding only holds until the first tab opens.
        randomOrUnequipBtn.onClick.AddListener(() =>
        {
            OnRandomBtnClick(true);
        });

        killCount.text = GameAccountCahche.GetInstance().GameCacheInfo.killPlayerCount.ToString();
        ptsCount.text = GameAccountCahche.GetInstance().GameCacheInfo.grossPts.ToString();
        winCount.text = GameAccountCahche.GetInstance().GameCacheInfo.winCount.ToString();

        // Moves tail ids stored in SkinList into TailEffectList. After RemoveAt the next id shifts
        // into slot i, so i-- makes the loop read that slot again: for SkinList [3, 7, 9] with 7 a
        // tail, i=1 removes 7, i returns to 1 and reads 9.
        for (int i = 0; i < GameAccountCahche.GetInstance().GameCacheInfo.SkinList.Count; i++)
        {
            if (GameCache.GetInstance().SkinData[GameAccountCahche.GetInstance().GameCacheInfo.SkinList[i]].Type == (int)ConstData.SkinType.Tail)
            {
                GameAccountCahche.GetInstance().GameCacheInfo.TailEffectList.Add(GameAccountCahche.GetInstance().GameCacheInfo.SkinList[i]);
                GameAccountCahche.GetInstance().GameCacheInfo.SkinList.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Polls the ad flag each frame, so the watch-count step runs inside Update; the flag is
    /// cleared after the call, so one true value is handled once.
    /// </summary>
    private void Update()
    {
        if(AdsIsFinish)
        {
            ReduceSelectedWatchAdsNum();
            AdsIsFinish = false;
        }
    }

    /// <summary>
    /// Opens the tail tab when tails have fresh unlocks, otherwise the skin tab. The probe passes
    /// false so gift-list entries stay in place; the tab handler then calls GetNewUnlock again with
    /// true, which recomputes the list and consumes them.
    /// </summary>
    public void Show()
    {
        if(GetNewUnlock(ConstData.SkinType.Tail,false))
        {
            OnTailBtnClick(false);
        }
        else
        {
            OnSkinBtnClick(false);
        }
    }

    /// <summary>
    /// Switches to the apparel tab: marks it current, highlights its button and dims the other two,
    /// finds and grants new apparel unlocks, rebuilds the sections and shows the equipped apparel.
    /// Returns at once if this tab is already shown.
    /// </summary>
    private void OnAparelBtnClick(bool isPlaySound)
    {
        if (isAparelShow)
        {
            return;
        }

        isSkinShow = false;
        isTailShow = false;
        isAparelShow = true;
        apparelBtn.GetComponent<Image>().color = ConstData.HexToColor("FFFFFFFF");
        skinBtn.GetComponent<Image>().color = ConstData.HexToColor("545454FF");
        tailBtn.GetComponent<Image>().color = ConstData.HexToColor("545454FF");


        // Has to run before OnButtonClick, which grants and flags exactly the items this call
        // leaves in newUnlockEffect.
        GetNewUnlock(ConstData.SkinType.Apparel, true);

        OnButtonClick(ConstData.SkinType.Apparel, isPlaySound);

        SetDefaultEffect(ConstData.SkinType.Apparel);
    }

    /// <summary>
    /// Switches to the skin tab in the same order as the apparel handler, adding the random view
    /// when random-skin mode is on.
    /// </summary>
    private void OnSkinBtnClick(bool isPlaySound)
    {
        if (isSkinShow)
        {
            return;
        }

        // The flags are set first because OnRandomBtnClick, which SetDefauseSelectItem can call
        // during the rebuild, branches on isSkinShow and isTailShow.
        isSkinShow = true;
        isTailShow = false;
        isAparelShow = false;

        // SetRandomSkin changes the view only while the Character object is active, that is, while
        // the random view is not already shown.
        if(isRandomSkin)
        {
            SetRandomSkin();
        }

        skinBtn.GetComponent<Image>().color = ConstData.HexToColor("FFFFFFFF");
        tailBtn.GetComponent<Image>().color = ConstData.HexToColor("545454FF");
        apparelBtn.GetComponent<Image>().color = ConstData.HexToColor("545454FF");


        GetNewUnlock(ConstData.SkinType.ModelSkin, true);

        OnButtonClick(ConstData.SkinType.ModelSkin, isPlaySound);

        SetDefaultEffect(ConstData.SkinType.ModelSkin);
    }

    /// <summary>
    /// Switches to the tail tab in the same order as the skin handler, showing the random tail
    /// placeholder when random-tail mode is on.
    /// </summary>
    private void OnTailBtnClick(bool isPlaySound)
    {
        if (isTailShow)
        {
            return;
        }

        isSkinShow = false;
        isTailShow = true;
        isAparelShow = false;

        if (isRandomTail)
        {
            SetRandomTail();
        }

        skinBtn.GetComponent<Image>().color = ConstData.HexToColor("545454FF");
        tailBtn.GetComponent<Image>().color = ConstData.HexToColor("FFFFFFFF");
        apparelBtn.GetComponent<Image>().color = ConstData.HexToColor("545454FF");


        GetNewUnlock(ConstData.SkinType.Tail, true);


        OnButtonClick(ConstData.SkinType.Tail, isPlaySound);

        SetDefaultEffect(ConstData.SkinType.Tail);

        
    }

    /// <summary>
    /// Rebuilds every section of a tab. It first grants each item in newUnlockEffect by adding it
    /// to the owned list for the type, then sizes each section's cell pool from the per-unlock-type
    /// counts, buckets the type's items by unlock type, sorts them and initialises one cell per
    /// item. Granting comes before Init, so granted items show as owned while still flagged new.
    /// </summary>
    private void OnButtonClick(ConstData.SkinType type, bool isPlaySound)
    {
        if (isPlaySound)
        {
            SoundManage.GetInstance().PlayerSound(this.gameObject, "Click1");
        }

        timerUnlockEffect.Clear();


        foreach (SkinData data in newUnlockEffect)
        {
            // Items already owned are skipped, so granting and its event are not repeated for
            // them.
            if (CheckIsHaveEffect(type, data.id))
            {
                continue;
            }
            switch (type)
            {
                case ConstData.SkinType.ModelSkin:
                    GameAccountCahche.GetInstance().GameCacheInfo.SkinList.Add(data.id);
                    break;
                case ConstData.SkinType.Tail:
                    GameAccountCahche.GetInstance().GameCacheInfo.TailEffectList.Add(data.id);
                    break;
                case ConstData.SkinType.Mouth:
                    break;
                case ConstData.SkinType.Apparel:
                    GameAccountCahche.GetInstance().GameCacheInfo.ApparelList.Add(data.id);
                    break;
            }
            FirebaseEvent.ChangeSomeSkin(data.id);
        }

        // Resets the first-section button and turns every section header back on before
        // HideNoChildParent hides the empty ones at the end.
        ShowParent(type);

        // nums is indexed by unlock-type value. Sections that merge several unlock types get the
        // sum: Timer 2 and NoAds 1 give the gift section 3 cells.
        int[] nums = GetEffectNum(type);

        // Each call returns the child count of its section, which can include inactive cells, so
        // these values serve only as list capacities.
        int randomNum = CreateItemPrefab(randomParent, nums[(int)ConstData.UnlockType.DefaultUse]);
        int gradeNum = CreateItemPrefab(gradeParent, nums[(int)ConstData.UnlockType.Grad]);
        int adsNum = CreateItemPrefab(AdsParent, nums[(int)ConstData.UnlockType.LookAdvertising]);
        int forsaleNum = CreateItemPrefab(forsaleParent, nums[(int)ConstData.UnlockType.Buy]);
        int giftNum = CreateItemPrefab(giftParent, nums[(int)ConstData.UnlockType.Timer] + nums[(int)ConstData.UnlockType.NoAds]);
        int achieveNum = CreateItemPrefab(achieveParent, nums[(int)ConstData.UnlockType.KillCount] + nums[(int)ConstData.UnlockType.GrossPts] + nums[(int)ConstData.UnlockType.WinCount]);

        int gradeIndex = 0;
        int adsIndex = 0;
        int achievementIndex = 0;
        int giftIndex = 0;
        int randomIndex = 0;
        int forsaleIndex= 0;


        List<SkinData> defaultItems = new List<SkinData>(randomNum);
        List<SkinData> gradeItems = new List<SkinData>(gradeNum);
        List<SkinData> adsItems = new List<SkinData>(adsNum);
        List<SkinData> giftItems = new List<SkinData>(giftNum);
        List<SkinData> achieveItems = new List<SkinData>(achieveNum);
        List<SkinData> forsaleItems = new List<SkinData>(forsaleNum);

        // Gold and Achievement items go into no section even though GetEffectNum counts them;
        // Timer and NoAds share the gift section, and the three stat thresholds share the
        // achievement section.
        foreach (SkinData skinData in GameCache.GetInstance().SkinData.Values)
        {
            if (skinData.Type == (int)type)
            {
                switch ((ConstData.UnlockType)skinData.UnlockType)
                {
                    case ConstData.UnlockType.Gold:
                        break;
                    case ConstData.UnlockType.DefaultUse:
                        defaultItems.Add(skinData);
                        break;
                    case ConstData.UnlockType.Grad:
                        gradeItems.Add(skinData);
                        break;
                    case ConstData.UnlockType.Timer:
                        giftItems.Add(skinData);
                        break;
                    case ConstData.UnlockType.Buy:
                        forsaleItems.Add(skinData);
                        break;
                    case ConstData.UnlockType.Achievement:
                        break;
                    case ConstData.UnlockType.LookAdvertising:
                        adsItems.Add(skinData);
                        break;
                    case ConstData.UnlockType.KillCount:
                    case ConstData.UnlockType.GrossPts:
                    case ConstData.UnlockType.WinCount:
                        achieveItems.Add(skinData);
                        break;
                    case ConstData.UnlockType.NoAds:
                        giftItems.Add(skinData);
                        break;
                }
            }
        }

        // Every section except the default one is ordered by ascending Rank; default items keep
        // the dictionary's order.
        gradeItems.Sort(SkinSort);
        adsItems.Sort(SkinSort);
        achieveItems.Sort(SkinSort);
        giftItems.Sort(SkinSort);
        forsaleItems.Sort(SkinSort);

        

        // Default items start at child 1 of randomParent; the first child is skipped, matching the
        // extra slot CreateItemPrefab adds for this parent.
        foreach (SkinData item in defaultItems)
        {
            randomParent.GetChild(randomIndex + 1).GetComponent<ShopItem>().Init(Resources.Load<Sprite>(item.ImageResource), ConstData.HexToColor(item.EffectColor),
                                                                                                                       newUnlockEffect.Contains(item), CheckIsHaveEffect(type, item.id),
                                                                                                                       item.Num, item, this, item.Desc);

            // The callback runs synchronously inside SetDefauseSelectItem, before randomIndex++,
            // so it selects the cell just initialised.
            SetDefauseSelectItem(() =>
            {
                OnShopItemClick(randomParent.GetChild(randomIndex + 1).GetComponent<ShopItem>(), item.SkinTips, false);
            }, type, item);

            randomIndex++;
        }

        // The index arguments are all zero and passed by value, so each section fills its cells
        // from child 0.
        ForeachInitItem(gradeItems, gradeParent, type, gradeIndex);
        ForeachInitItem(adsItems, AdsParent, type, adsIndex);
        ForeachInitItem(forsaleItems, forsaleParent, type, forsaleIndex);
        ForeachInitItem(giftItems, giftParent, type, giftIndex);
        ForeachInitItem(achieveItems, achieveParent, type, achievementIndex);

       
        HideNoChildParent(gradeItems.Count, adsItems.Count,giftItems.Count,achieveItems.Count, forsaleItems.Count);

        // Scrolls the list back to the top; the ScrollRect sits two levels above Content, on the
        // Scroll View object.
        contentParent.transform.parent.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
    }

    /// <summary>
    /// Hides the header of each section whose item list is empty; the default section has no header
    /// here. Headers are only switched off, relying on ShowParent to switch all of them on at the
    /// start of each rebuild.
    /// </summary>
    private void HideNoChildParent(int grade, int ads, int gift, int achi, int sale)
    {
        if(grade == 0)
        {
            gradeParent.parent.Find("GradeSplit").gameObject.SetActive(false);
        }
        if(ads == 0)
        {
            AdsParent.parent.Find("AdsSplit").gameObject.SetActive(false);
        }
        if(gift == 0)
        {
            giftParent.parent.Find("GiftSplit").gameObject.SetActive(false);
        }
        if(achi == 0)
        {
            achieveParent.parent.Find("AchieveSplit").gameObject.SetActive(false);
        }
        if(sale == 0)
        {
            forsaleParent.parent.Find("ForsaleSplit").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Rebinds the first-section button for the tab and turns on every section header.
    /// RemoveAllListeners drops the listeners added from code, including the one from Start, so
    /// repeated tab switches do not stack handlers. In the Mouth case the button keeps its old icon
    /// and has no listener.
    /// </summary>
    private void ShowParent(ConstData.SkinType type)
    {
        randomOrUnequipBtn.onClick.RemoveAllListeners();

        switch (type)
        {
            case ConstData.SkinType.ModelSkin:
            case ConstData.SkinType.Tail:
                randomOrUnequipBtn.transform.Find("Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/UI_store_rem");

                randomOrUnequipBtn.onClick.AddListener(() =>
                {
                    OnRandomBtnClick(true);
                });
                break;
            case ConstData.SkinType.Mouth:
                break;
            case ConstData.SkinType.Apparel:
                randomOrUnequipBtn.transform.Find("Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Ui_store_Unequip");

                randomOrUnequipBtn.onClick.AddListener(() =>
                {
                    OnUnequipBtnClick(true);
                });
                break;
        }


        gradeParent.parent.Find("GradeSplit").gameObject.SetActive(true);
        AdsParent.parent.Find("AdsSplit").gameObject.SetActive(true);
        giftParent.parent.Find("GiftSplit").gameObject.SetActive(true);
        achieveParent.parent.Find("AchieveSplit").gameObject.SetActive(true);
        forsaleParent.parent.Find("ForsaleSplit").gameObject.SetActive(true);
    }

    /// <summary>
    /// Fills cells of itemParent from child index onward, one per item in list order, and offers
    /// each item to SetDefauseSelectItem so the equipped one gets selected. A cell is flagged new
    /// when its item is in newUnlockEffect and owned when the owned list for type holds its id.
    /// </summary>
    private void ForeachInitItem(List<SkinData> skins, Transform itemParent, ConstData.SkinType type, int index)
    {
        foreach (SkinData item in skins)
        {
            itemParent.GetChild(index).GetComponent<ShopItem>().Init(Resources.Load<Sprite>(item.ImageResource), ConstData.HexToColor(item.EffectColor),
                                                                                                                  newUnlockEffect.Contains(item), CheckIsHaveEffect(type, item.id),
                                                                                                                  item.Num, item, this, item.Desc);
            // The callback runs synchronously, before index++, so it reads the cell just filled
            // even though it captures the changing index.
            SetDefauseSelectItem(() =>
            {
                OnShopItemClick(itemParent.GetChild(index).GetComponent<ShopItem>(), item.SkinTips, false);
            }, type, item);

            index++;
        }
    }

    /// <summary>
    /// Orders by Rank ascending: Rank 2 against Rank 5 returns -1, so the Rank 2 item comes first.
    /// Equal Ranks return 0, and List.Sort does not keep their original order.
    /// </summary>
    private int SkinSort(SkinData left, SkinData right)
    {
        if (left.Rank > right.Rank)
        {
            return 1;
        }
        else if (left.Rank == right.Rank)
        {
            return 0;
        }

        return -1;
    }

    /// <summary>
    /// Decides, for one item during a rebuild, whether its cell gets selected. In random mode for
    /// the tab, or with apparel unequipped (CurApparel -1), it selects the first-section button
    /// instead and never runs action; this repeats once per item of the tab. Otherwise action runs
    /// only when skinData is the equipped id for the type; the Mouth case compares against
    /// CurModelID.
    /// </summary>
    private void SetDefauseSelectItem(System.Action action, ConstData.SkinType type, SkinData skinData)
    {
        switch(type)
        {
            case ConstData.SkinType.ModelSkin:
                if(isRandomSkin)
                {
                    OnRandomBtnClick(false);
                    return;
                }
                break;
            case ConstData.SkinType.Tail:
                if (isRandomTail)
                {
                    OnRandomBtnClick(false);
                    return;
                }
                break;
            case ConstData.SkinType.Mouth:
                break;
            case ConstData.SkinType.Apparel:
                if(GameAccountCahche.GetInstance().GameCacheInfo.CurApparel == -1)
                {
                    OnUnequipBtnClick(false);
                    return;
                }
                break;
        }

        switch (type)
        {
            case ConstData.SkinType.ModelSkin:
                if (GameAccountCahche.GetInstance().GameCacheInfo.CurSkin == skinData.id)
                {
                    action();
                }
                break;
            case ConstData.SkinType.Tail:
                if (GameAccountCahche.GetInstance().GameCacheInfo.CurTailEffect == skinData.id)
                {
                    action();
                }
                break;
            case ConstData.SkinType.Mouth:
                if (GameAccountCahche.GetInstance().GameCacheInfo.CurModelID == skinData.id)
                {
                    action();
                }
                break;
            case ConstData.SkinType.Apparel:
                if (GameAccountCahche.GetInstance().GameCacheInfo.CurApparel == skinData.id)
                {
                    action();
                }
                break;
        }
    }

    /// <summary>
    /// Makes itemParent hold num active cells, plus one for randomParent, whose first child is not
    /// an item cell. All children are activated first, then surplus ones at the end are deactivated
    /// or missing ones instantiated from the skin prefab, so existing cells are reused. length
    /// tracks the active count and drives the height.
    /// </summary>
    private int CreateItemPrefab(Transform itemParent, int num)
    {
        int length = itemParent.childCount;

        if(itemParent == randomParent)
        {
            num++;
        }

        for (int i = 0; i < itemParent.childCount; i++)
        {
            if (!itemParent.GetChild(i).gameObject.activeSelf)
            {
                itemParent.GetChild(i).gameObject.SetActive(true);
            }
        }

        if (itemParent.childCount == 0)
        {
            GameObject original = Resources.Load<GameObject>(ConstData.SkinPrefab);

            for (int i = 0; i < num; i++)
            {
                GameObject.Instantiate(original, itemParent);

                length++;
            }

        }
        else if (itemParent.childCount > num)
        {
            // Deactivates the last childCount - num children: with 8 children and num 5, children
            // 7, 6 and 5 are hidden and length drops to 5.
            int reduceNum = itemParent.childCount - num;
            for (int i = 0; i < reduceNum; i++)
            {
                itemParent.GetChild(itemParent.childCount - 1 - i).gameObject.SetActive(false);
            }
            length -= reduceNum;
        }
        else if (itemParent.childCount < num)
        {
            GameObject original = Resources.Load<GameObject>(ConstData.SkinPrefab);
            int plusNum = num - itemParent.childCount;
            length += plusNum;
            for (int i = 0; i < plusNum; i++)
            {
                GameObject.Instantiate(original, itemParent);
            }
        }

        // Height is rows of three cells times itemHeight, with a partial row counted as full: 7
        // active cells give 7/3 = 2 plus 1 for the remainder, so 3 rows and 675 units, at a fixed
        // width of 720.
        itemParent.GetComponent<RectTransform>().sizeDelta = new Vector2(720, ((length / 3) + ((length % 3) == 0 ? 0 : 1)) * itemHeight);

        // Returns the total child count, inactive cells included.
        return itemParent.childCount;
    }

    /// <summary>
    /// Counts the items of one type per unlock type in a single pass over SkinData.
    /// </summary>
    private int[] GetEffectNum(ConstData.SkinType type)
    {
        // There is one counter per UnlockType value, indexed by the value itself, so slot 0 stays
        // unused and the array has one slot more than the enum has members.
        int[] nums = new int[System.Enum.GetValues(typeof(ConstData.UnlockType)).Length + 1];

        foreach (SkinData skin in GameCache.GetInstance().SkinData.Values)
        {
            if (skin.Type == (int)type)
            {
                // The slot is the unlock type itself, as OnButtonClick reads it, so the stored
                // UnlockType values must start at 1.
                nums[skin.UnlockType]++;
            }
        }

        return nums;
    }

    /// <summary>
    /// Rebuilds newUnlockEffect for type and returns whether it is non-empty. An item qualifies
    /// when its threshold is met and it is not yet owned: grading experience for Grad, kill, point
    /// or win counts for the stat types, and ads being off for NoAds; ad and timer items never
    /// qualify here. Gift-list entries of this type are added too, and removed from the gift list
    /// only when isOpenPanel is true.
    /// </summary>
    public bool GetNewUnlock(ConstData.SkinType type, bool isOpenPanel)
    {
        newUnlockEffect.Clear();

        int grad = GameAccountCahche.GetInstance().GameCacheInfo.CurGradingExp;

        foreach (SkinData skin in GameCache.GetInstance().SkinData.Values)
        {
            // While no tail is equipped, every default-use item becomes the current skin or tail
            // and is added to its owned list. This happens before the type filter, so it applies
            // to all types.
            if(GameAccountCahche.GetInstance().GameCacheInfo.CurTailEffect == 0 && skin.UnlockType == (int)ConstData.UnlockType.DefaultUse)
            {
                if(skin.Type == (int)ConstData.SkinType.ModelSkin)
                {
                    GameAccountCahche.GetInstance().GameCacheInfo.CurSkin = skin.id;
                    if(!GameAccountCahche.GetInstance().GameCacheInfo.SkinList.Contains(skin.id))
                    {
                        GameAccountCahche.GetInstance().GameCacheInfo.SkinList.Add(skin.id);
                    }
                }
                else if (skin.Type == (int)ConstData.SkinType.Tail)
                {
                    GameAccountCahche.GetInstance().GameCacheInfo.CurTailEffect = skin.id;
                    if (!GameAccountCahche.GetInstance().GameCacheInfo.TailEffectList.Contains(skin.id))
                    {
                        GameAccountCahche.GetInstance().GameCacheInfo.TailEffectList.Add(skin.id);
                    }
                }
            }

            if (skin.Type != (int)type)
            {
                continue;
            }

            // Thresholds compare with >=, so an item with Num 10 unlocks at exactly 10 kills.
            switch ((ConstData.UnlockType)skin.UnlockType)
            {
                case ConstData.UnlockType.Grad:
                    if (grad >= skin.Num && !CheckIsHaveEffect(type, skin.id))
                    {
                        newUnlockEffect.Add(skin);
                    }
                    break;
                case ConstData.UnlockType.KillCount:
                    if (GameAccountCahche.GetInstance().GameCacheInfo.killPlayerCount >= skin.Num && !CheckIsHaveEffect(type, skin.id))
                    {
                        newUnlockEffect.Add(skin);
                    }
                    break;
                case ConstData.UnlockType.GrossPts:
                    if (GameAccountCahche.GetInstance().GameCacheInfo.grossPts >= skin.Num && !CheckIsHaveEffect(type, skin.id))
                    {
                        newUnlockEffect.Add(skin);
                    }
                    break;
                case ConstData.UnlockType.WinCount:
                    if (GameAccountCahche.GetInstance().GameCacheInfo.winCount >= skin.Num && !CheckIsHaveEffect(type, skin.id))
                    {
                        newUnlockEffect.Add(skin);
                    }
                    break;
                case ConstData.UnlockType.LookAdvertising:
                    break;
                case ConstData.UnlockType.NoAds:
                    if(!GameAccountCahche.GetInstance().GameCacheInfo.IsShowADS && !CheckIsHaveEffect(type, skin.id))
                    {
                        newUnlockEffect.Add(skin);
                    }
                    break;
            }
        }

        // Walks the gift list by index; when an entry is removed, i-- re-reads the slot the next
        // entry shifted into. Gift entries are added without the ownership test the thresholds
        // use.
        if(GameAccountCahche.GetInstance().GameCacheInfo.UnLockGiftList.Count>0)
        {
            for (int i = 0; i < GameAccountCahche.GetInstance().GameCacheInfo.UnLockGiftList.Count; i++)
            {
                SkinData data=GameCache.GetInstance().SkinData[GameAccountCahche.GetInstance().GameCacheInfo.UnLockGiftList[i]];
                if (data.Type == (int)type)
                {
                    newUnlockEffect.Add(data);
                    if(isOpenPanel)
                    {
                        GameAccountCahche.GetInstance().GameCacheInfo.UnLockGiftList.RemoveAt(i);
                        i--;
                    }
                }
            }
        }

        return newUnlockEffect.Count > 0;
    }

    /// <summary>
    /// Ownership test by type against the account's owned lists; Mouth and any other type count as
    /// never owned.
    /// </summary>
    private bool CheckIsHaveEffect(ConstData.SkinType type, int id)
    {
        switch (type)
        {
            case ConstData.SkinType.ModelSkin:
                return GameAccountCahche.GetInstance().GameCacheInfo.SkinList.Contains(id);
            case ConstData.SkinType.Tail:
                return GameAccountCahche.GetInstance().GameCacheInfo.TailEffectList.Contains(id);
            case ConstData.SkinType.Mouth:
                return false;
            case ConstData.SkinType.Apparel:
                return GameAccountCahche.GetInstance().GameCacheInfo.ApparelList.Contains(id);
            default:
                return false;
        }
    }

    /// <summary>
    /// Restores the preview for the tab after a rebuild. The skin case puts the equipped skin's
    /// material on the character, then shows either the random view or the character; the tail case
    /// shows the tail image or its random placeholder; the apparel case hands the unequip flag to
    /// ShowMainEffect.
    /// </summary>
    private void SetDefaultEffect(ConstData.SkinType type)
    {
        switch (type)
        {
            case ConstData.SkinType.ModelSkin:
                roleObj.transform.Find("Skin/Character/" + ConstData.ModelSkin).GetComponent<SkinnedMeshRenderer>().material = Resources.Load<Material>(GameCache.GetInstance().SkinData[GameAccountCahche.GetInstance().GameCacheInfo.CurSkin].Resource);
                if (isRandomSkin)
                {
                    unlockDesc.text = "Use a random unlocked skin";
                }
                ShowMainEffect(type, isRandomSkin);
                break;
            case ConstData.SkinType.Tail:
                ShowMainEffect(type, isRandomTail);
                if (!isRandomTail)
                {
                    // selectedItem is whatever the rebuild or an earlier click selected; SetTail
                    // previews it, and a null item leads to SetRandomTail.
                    SetTail(GameCache.GetInstance().SkinData[GameAccountCahche.GetInstance().GameCacheInfo.CurTailEffect], selectedItem, null);
                }
                else
                {
                    SetRandomTail();
                }
                break;
            case ConstData.SkinType.Mouth:
                break;
            case ConstData.SkinType.Apparel:
                ShowMainEffect(type, isUnequipApparel);
                break;
        }
    }

    /// <summary>
    /// Handles a click on a cell, and is also invoked with isPlaySound false during rebuilds to
    /// select the equipped item. The old selection loses its marker and ad button before the new
    /// one gets its ad button. An unlocked item is equipped and saved, and picking it ends random
    /// or unequip mode for its type; a locked item is only previewed through SetAppearance and
    /// nothing is saved.
    /// </summary>
    public void OnShopItemClick(ShopItem shopItem, string desc, bool isPlaySound = true)
    {
        if (selectedItem != null)
        {
            selectedItem.HideSelectImg();
            selectedItem.CanNotClickWatchAds();
        }
        shopItem.CanClickWatchAds();
        if (isPlaySound)
        {
            SoundManage.GetInstance().PlayerSound(this.gameObject, "Click1");
        }

        if (shopItem.isUnlock)
        {
            FirebaseEvent.FirebaseEvent_ChangeSkin(shopItem.GetSkinData().id);

            // Runs before selectedItem is reassigned, so the previous selection is passed as the
            // old item.
            SetChosedEffect(shopItem, selectedItem);

            if (shopItem.GetSkinData().Type == (int)ConstData.SkinType.ModelSkin)
            {
                isRandomSkin = false;
                GameAccountCahche.GetInstance().GameCacheInfo.isRandomSkin = false;
            }
            else if (shopItem.GetSkinData().Type == (int)ConstData.SkinType.Tail)
            {
                GameAccountCahche.GetInstance().GameCacheInfo.isRandomTail = false;
                isRandomTail = false;
            }
            else if (shopItem.GetSkinData().Type == (int)ConstData.SkinType.Apparel)
            {
                isUnequipApparel = false;
            }
        }
        else
        {
            SetAppearance(shopItem, selectedItem, (ConstData.SkinType)shopItem.GetSkinData().Type);
        }

        selectedItem = shopItem;

        selectedItem.ShowSelectImg();

        randomOrUnequipBtn.transform.Find("Select").gameObject.SetActive(false);

        unlockDesc.text = desc;
    }

    /// <summary>
    /// Shows newItem in the preview without saving anything to the account cache.
    /// </summary>
    private void SetAppearance(ShopItem newItem, ShopItem oldItem, ConstData.SkinType type)
    {
        switch (type)
        {
            case ConstData.SkinType.ModelSkin:
                // A skin on another model replaces the preview character. Destroy only takes
                // effect at the end of the frame, so for a while two objects carry the Character
                // name; the material is applied by a coroutine one frame later, when Find can only
                // reach the new one.
                if (newItem.GetSkinData().Model != curModelID)
                {
                    Destroy(roleObj.transform.Find("Skin/Character").gameObject);
                    CreteRole(newItem.GetSkinData().Model);
                }
                StartCoroutine(SetRoleMaterial(Resources.Load<Material>(newItem.GetSkinData().Resource)));
                break;
            case ConstData.SkinType.Tail:
                // A null item, as SetDefaultEffect can pass, shows the random tail placeholder.
                if (newItem != null)
                {
                    showTail.transform.localScale = Vector3.one;

                    showTail.sprite = Resources.Load<Sprite>(newItem.GetSkinData().ImageResource);
                    showTail.color = ConstData.HexToColor(newItem.GetSkinData().EffectColor);
                }
                else
                {
                    SetRandomTail();
                }
                break;
            case ConstData.SkinType.Mouth:
                break;
            case ConstData.SkinType.Apparel:
                // Apparel preview: hanger off, character and apparel objects on at 0.9 scale, and
                // the apparel child gets a mesh and a material loaded from the same Resources
                // path, told apart by the requested asset type.
                hanger.SetActive(false);
                role.SetActive(true);
                apparelObj.SetActive(true);
                role.transform.localScale = Vector3.one * 0.9f;
                role.transform.Find(ConstData.ApparelEffect).gameObject.SetActive(true);
                role.transform.Find(ConstData.ApparelEffect).GetComponent<MeshFilter>().sharedMesh = Resources.Load<Mesh>(newItem.GetSkinData().Resource);
                role.transform.Find(ConstData.ApparelEffect).GetComponent<MeshRenderer>().sharedMaterial = Resources.Load<Material>(newItem.GetSkinData().Resource);
                break;
        }
    }

    /// <summary>
    /// Dispatches equipping on the item's own type rather than on the open tab.
    /// </summary>
    private void SetChosedEffect(ShopItem newItem, ShopItem oldItem)
    {
        switch ((ConstData.SkinType)newItem.GetSkinData().Type)
        {
            case ConstData.SkinType.ModelSkin:
                SetSkin(newItem.GetSkinData(), newItem, oldItem);
                break;
            case ConstData.SkinType.Tail:
                SetTail(newItem.GetSkinData(), newItem, oldItem);
                break;
            case ConstData.SkinType.Mouth:
                break;
            case ConstData.SkinType.Apparel:
                SetAppearl(newItem.GetSkinData(), newItem, oldItem);
                break;
        }
    }

    /// <summary>
    /// Waits one frame, then applies the material to the Character's skin mesh and switches to the
    /// plain character view: Character active, normal scale, apparel child and random object
    /// hidden.
    /// </summary>
    private IEnumerator SetRoleMaterial(Material material)
    {
        yield return null;

        roleObj.transform.Find("Skin/Character/" + ConstData.ModelSkin).GetComponent<SkinnedMeshRenderer>().material = material;
        roleObj.transform.Find("Skin/Character").gameObject.SetActive(true);
        role.transform.localScale = Vector3.one;
        role.transform.Find(ConstData.ApparelEffect).gameObject.SetActive(false);
        roleObj.transform.Find("Skin/Random").gameObject.SetActive(false);
    }

    /// <summary>
    /// Turns on random mode for the open tab and marks the first-section button as selected. Only
    /// the skin and tail tabs change mode; from the apparel tab just the marker moves. The selected
    /// cell loses its marker, but selectedItem keeps its value.
    /// </summary>
    private void OnRandomBtnClick(bool isPlaySount = true)
    {
        if (isPlaySount)
        {
            SoundManage.GetInstance().PlayerSound(this.gameObject, "Click1");
        }
        
        if (isSkinShow)
        {
            SetRandomSkin();
        }
        else if (isTailShow)
        {
            SetRandomTail();
        }

        if(selectedItem)
        {
            selectedItem.HideSelectImg();
        }

        randomOrUnequipBtn.transform.Find("Select").gameObject.SetActive(true);
    }

    /// <summary>
    /// Unequips apparel by saving -1 as CurApparel, the value SetDefauseSelectItem checks to select
    /// this button on the next rebuild, and shows the empty hanger through ShowMainEffect.
    /// </summary>
    private void OnUnequipBtnClick(bool isPlaySount = true)
    {
        isUnequipApparel = true;

        GameAccountCahche.GetInstance().GameCacheInfo.CurApparel = -1;
        ShowMainEffect(ConstData.SkinType.Apparel, isUnequipApparel);

        if (isPlaySount)
        {
            SoundManage.GetInstance().PlayerSound(this.gameObject, "Click1");
        }

        if (selectedItem)
        {
            selectedItem.HideSelectImg();
        }

        randomOrUnequipBtn.transform.Find("Select").gameObject.SetActive(true);

        unlockDesc.text = "Unequip Apparel";
    }

    /// <summary>
    /// Turns on random-tail mode in both copies and shows the placeholder image with its
    /// description.
    /// </summary>
    private void SetRandomTail()
    {
        if (!isRandomTail)
        {
            isRandomTail = true;
            GameAccountCahche.GetInstance().GameCacheInfo.isRandomTail = true;
        }
        showTail.sprite = Resources.Load<Sprite>("UI/maps_unknown");
        showTail.color = Color.white;
        unlockDesc.text = "Use a random unlocked tail";

        // The scale drops to 0.7 only from 1, so repeated calls do not shrink the image further;
        // SetTail and SetAppearance restore scale 1 for a real tail.
        if (showTail.transform.localScale == Vector3.one)
        {
            showTail.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
        }
    }

    /// <summary>
    /// Equips a tail: previews it, and if it is not already the saved tail, stores its id and
    /// re-initialises the main player with the saved model. Re-selecting the equipped tail only
    /// updates the preview.
    /// </summary>
    private void SetTail(SkinData skin, ShopItem newItem, ShopItem oldItem)
    {
        SetAppearance(newItem, oldItem, (ConstData.SkinType)skin.Type);

        if (GameAccountCahche.GetInstance().GameCacheInfo.CurTailEffect == skin.id)
        {
            return;
        }
        if (showTail.transform.localScale != Vector3.one)
        {
            showTail.transform.localScale = Vector3.one;
        }

        GameAccountCahche.GetInstance().GameCacheInfo.CurTailEffect = skin.id;

        PlayerManage.GetInstance().MainPlayer.Init(GameCache.GetInstance().ModelData[GameAccountCahche.GetInstance().GameCacheInfo.CurModelID], Color.white);
    }

    /// <summary>
    /// Equips apparel in the same way as SetTail, saving the id as CurApparel before
    /// re-initialising the main player.
    /// </summary>
    private void SetAppearl(SkinData skin, ShopItem newItem, ShopItem oldItem)
    {
        SetAppearance(newItem, oldItem, (ConstData.SkinType)skin.Type);

        if (GameAccountCahche.GetInstance().GameCacheInfo.CurApparel == skin.id)
        {
            return;
        }

        GameAccountCahche.GetInstance().GameCacheInfo.CurApparel = skin.id;

        PlayerManage.GetInstance().MainPlayer.Init(GameCache.GetInstance().ModelData[GameAccountCahche.GetInstance().GameCacheInfo.CurModelID], Color.white);
    }

    /// <summary>
    /// Turns on random-skin mode in both copies; the view and text change only while the Character
    /// object is active, that is, while the random view is not already shown.
    /// </summary>
    private void SetRandomSkin()
    {
        if (!isRandomSkin)
        {
            isRandomSkin = true;
            GameAccountCahche.GetInstance().GameCacheInfo.isRandomSkin = true;
        }
        if (roleObj.transform.Find("Skin/Character").gameObject.activeSelf)
        {
            ShowMainEffect(ConstData.SkinType.ModelSkin, isRandomSkin);
            unlockDesc.text = "Use a random unlocked skin";
        }
    }

    /// <summary>
    /// Equips a skin: previews it, and if it is not the saved skin, stores its model and skin id
    /// and re-initialises the main player. When the Character object is inactive, ShowMainEffect is
    /// called with the current random flag to set the skin view.
    /// </summary>
    private void SetSkin(SkinData skin, ShopItem newItem, ShopItem oldItem)
    {
        SetAppearance(newItem, oldItem, (ConstData.SkinType)skin.Type);

        if (GameAccountCahche.GetInstance().GameCacheInfo.CurSkin == skin.id)
        {
            return;
        }

        // The model id is saved with the skin, and Awake passes CurModelID to CreteRole the next
        // time the panel is built.
        GameAccountCahche.GetInstance().GameCacheInfo.CurModelID = skin.Model;
        GameAccountCahche.GetInstance().GameCacheInfo.CurSkin = skin.id;

        PlayerManage.GetInstance().MainPlayer.Init(GameCache.GetInstance().ModelData[GameAccountCahche.GetInstance().GameCacheInfo.CurModelID], Color.white);

        if (!roleObj.transform.Find("Skin/Character").gameObject.activeSelf)
        {
            ShowMainEffect(ConstData.SkinType.ModelSkin, isRandomSkin);
        }
    }

    /// <summary>
    /// Counts one watched ad for the selected item, in the saved counter and on its cell; it needs
    /// a selected item that has a timer entry. While the count stays above zero the cache only
    /// re-checks unlocks. At zero, after the same check, all tab flags are cleared and the item's
    /// tab is reopened for a full rebuild: a count of 1 becomes 0 and the tab rebuilds, a count of
    /// 3 becomes 2 and it does not.
    /// </summary>
    public void ReduceSelectedWatchAdsNum()
    {
        GameAccountCahche.GetInstance().GameCacheInfo.GetTimeUnlockEffectInfo(selectedItem.GetSkinData().id).needWatchAdsCount--;
        selectedItem.ReduceWatchAdsCount();

        if (GameAccountCahche.GetInstance().GameCacheInfo.GetTimeUnlockEffectInfo(selectedItem.GetSkinData().id).needWatchAdsCount > 0)
        {
            GameAccountCahche.GetInstance().GameCacheInfo.CheckNewUnlockEffect();
            return;
        }
        GameAccountCahche.GetInstance().GameCacheInfo.CheckNewUnlockEffect();
        isSkinShow = false;
        isTailShow = false;
        isAparelShow = false;
        if (GameCache.GetInstance().SkinData[selectedItem.GetSkinData().id].Type == (int)ConstData.SkinType.ModelSkin)
        {
            OnSkinBtnClick(false);
        }
        else if (GameCache.GetInstance().SkinData[selectedItem.GetSkinData().id].Type == (int)ConstData.SkinType.Tail)
        {
            OnTailBtnClick(false);
        }
        else if (GameCache.GetInstance().SkinData[selectedItem.GetSkinData().id].Type == (int)ConstData.SkinType.Apparel)
        {
            OnAparelBtnClick(false);
        }
    }
    /// <summary>
    /// Sets which preview objects are visible for a type; israndom means random mode for skins and
    /// unequipped for apparel, and the tail case ignores it.
    /// </summary>
    private void ShowMainEffect(ConstData.SkinType type, bool israndom)
    {
        switch (type)
        {
            case ConstData.SkinType.ModelSkin:
                if (israndom)
                {
                    showTail.gameObject.SetActive(false);
                    hanger.SetActive(false);
                    role.SetActive(false);
                    randomObj.SetActive(true);
                    apparelObj.SetActive(false);
                }
                else
                {
                    showTail.gameObject.SetActive(false);
                    hanger.SetActive(false);
                    role.SetActive(true);
                    role.transform.localScale = Vector3.one;
                    role.transform.Find(ConstData.ApparelEffect).gameObject.SetActive(false);
                    randomObj.SetActive(false);
                    apparelObj.SetActive(false);
                }
                break;
            case ConstData.SkinType.Tail:
                showTail.gameObject.SetActive(true);
                hanger.SetActive(false);
                role.SetActive(false);
                randomObj.SetActive(false);
                apparelObj.SetActive(false);
                break;
            case ConstData.SkinType.Mouth:
                break;
            case ConstData.SkinType.Apparel:
                // Applying the skin default first puts the equipped skin's material on the
                // character; the visibility it sets is then overwritten by the apparel lines
                // below.
                SetDefaultEffect(ConstData.SkinType.ModelSkin);
                if (israndom)
                {
                    showTail.gameObject.SetActive(false);
                    hanger.SetActive(true);
                    role.SetActive(false);
                    randomObj.SetActive(false);
                    apparelObj.SetActive(false);
                }
                else
                {
                    showTail.gameObject.SetActive(false);
                    hanger.SetActive(false);
                    role.SetActive(true);
                    role.transform.localScale = Vector3.one * 0.9f;
                    role.transform.Find(ConstData.ApparelEffect).gameObject.SetActive(true);
                    randomObj.SetActive(false);
                    apparelObj.SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// Rebuilds the open tab by clearing its flag, so the handler's early return does not trigger;
    /// does nothing before any tab has been opened.
    /// </summary>
    public void RefreshPanel()
    {
        if(isSkinShow)
        {
            isSkinShow = false;
            OnSkinBtnClick(false);
        }
        else if(isTailShow)
        {
            isTailShow = false;
            OnTailBtnClick(false);
        }
        else if(isAparelShow)
        {
            isAparelShow = false;
            OnAparelBtnClick(false);
        }
    }
}
