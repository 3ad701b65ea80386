using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
#if UNITY_ANDROID || UNITY_IOS
using UnityEngine.Advertisements;
#endif

public class StartUI : MonoBehaviour
{
    public Text _GradeName;
    public Text ExpValue;
    public GameObject skinNewText;
    public GameObject modeNewObj;
    public Image _GradeImage;
    public Image _GradeExp;
    public Button _ADSBtn;
    public Button _SettingBtn;
    public Button _StartNormalBtn;
    public Button _GameModeBtn;
    public Button _SkinBtn;
    public Button _StartChickenBtn;
    public Button _StartSoloBtn;
    public InputField _PlayerName;

    public static StartUI instance;
    public static StartUI Instance() {
        if (instance == null)
        {
            return GameObject.Find("UI_StartUI").GetComponent<StartUI>();
        }
        return instance;
    }

    public GameObject Other;
    public GameObject Player;
    public GameObject RotArea;
    public GameObject TimeGift;


    private int OldSkin=-1;
    // Kept over a start's scene load: the StartUI that starts the match is a new one.
    private static string OldName;
    void Awake()
    {
        instance = this;
        _ADSBtn.onClick.AddListener(OnClickADS);
        _SettingBtn.onClick.AddListener(OnClickSetting);
        _StartNormalBtn.onClick.AddListener(() => OnClickStart(ConstData.GameMode.Normal));
        _StartSoloBtn.onClick.AddListener(() => OnClickStart(ConstData.GameMode.Solo));
        _StartChickenBtn.onClick.AddListener(() => OnClickStart(ConstData.GameMode.Chicken));
        _SkinBtn.onClick.AddListener(OnClickSkin);
        _GameModeBtn.onClick.AddListener(OnClickGameMode);
        Other = transform.Find("Other").gameObject;
        UICamera = transform.parent.parent.Find("Camera").GetComponent<Camera>();      
        Player = GameObject.Instantiate(Resources.Load<GameObject>("Prefab/SkinStart"));

        GradeData gd = GameCache.GetInstance().GradeData[GameAccountCahche.GetInstance().GameCacheInfo.CurGrading];
        _GradeName.text = gd.Name;
        _GradeName.color = ConstData.HexToColor(gd.ExpColor);
        ExpValue.text = GameAccountCahche.GetInstance().GameCacheInfo.CurGradingExp.ToString()+" / "+gd.ValueMax;
        _GradeExp.fillAmount = (float)GameAccountCahche.GetInstance().GameCacheInfo.CurGradingExp/gd.ValueMax;
        _GradeExp.color = ConstData.HexToColor(gd.ExpColor);
        _PlayerName.text = GameAccountCahche.GetInstance().GameCacheInfo.Name;
        if (!GameCache.GetInstance().IntoGame)
        {
            OldName = _PlayerName.text;
        }
        _GradeImage.sprite = Resources.Load(gd.Resource, typeof(Sprite)) as Sprite;
        _ADSBtn.gameObject.SetActive(GameAccountCahche.GetInstance().GameCacheInfo.IsShowADS);

        if ((float)Screen.width / Screen.height == 0.75f)
        {
            _StartNormalBtn.transform.parent.localPosition = new Vector3(0, 55, 0);
        }
        if (GameAccountCahche.GetInstance().GameCacheInfo.IsFindGift)
        {
            if (GameAccountCahche.GetInstance().GameCacheInfo.CurGiftInfo==null)
            {
                    foreach (SpecialAwardsData sa in GameCache.GetInstance().SpecialAwardsData.Values)
                    {
                    GameAccountCahche.GetInstance().GameCacheInfo.CurGiftInfo = new GameCacheInfo.GiftInfo();
                    GameAccountCahche.GetInstance().GameCacheInfo.CurGiftInfo.Init(sa);
                    if (GameAccountCahche.GetInstance().GameCacheInfo.CurGiftInfo.Type == GameCacheInfo.GiftInfo.UnLockType.CountDown)
                    {
                        TimeGift.SetActive(true);
                        TimeGift.GetComponent<ActivityUI>().Init();
                    }
                    break;
                    }
            }
            else
            {        
                if (GameAccountCahche.GetInstance().GameCacheInfo.IsShowTips)
                {
                    skinNewText.SetActive(true);
                    MessageMgr.Instance.CreateMessageTextureUI(GameCache.GetInstance().TipsData[15].Desc, GameCache.GetInstance().TipsData[16].Desc, new int[] { GameAccountCahche.GetInstance().GameCacheInfo.CurGiftInfo.OldSkinID });
                    GameAccountCahche.GetInstance().GameCacheInfo.IsShowTips = false;

                }
                if (GameAccountCahche.GetInstance().GameCacheInfo.CurGiftInfo.Type == GameCacheInfo.GiftInfo.UnLockType.CountDown)
                {
                    double time = (GameAccountCahche.GetInstance().GameCacheInfo.CurGiftInfo.FinishTime - DateTime.UtcNow).TotalSeconds;
                    if (time <= 0)
                    {
                        GameAccountCahche.GetInstance().GameCacheInfo.CurGiftInfo.OldSkinID = GameAccountCahche.GetInstance().GameCacheInfo.CurGiftInfo.SkinID;
                        skinNewText.SetActive(true);
                        MessageMgr.Instance.CreateMessageTextureUI(GameCache.GetInstance().TipsData[15].Desc, GameCache.GetInstance().TipsData[16].Desc, new int[] { GameAccountCahche.GetInstance().GameCacheInfo.CurGiftInfo.OldSkinID });
                        GameAccountCahche.GetInstance().GameCacheInfo.IsShowTips = false;

                        GameAccountCahche.GetInstance().GameCacheInfo.UnLockGiftList.Add(GameAccountCahche.GetInstance().GameCacheInfo.CurGiftInfo.SkinID);
                        int giftid = GameAccountCahche.GetInstance().GameCacheInfo.CurGiftInfo.GrifID+1;
                        if (GameCache.GetInstance().SpecialAwardsData.ContainsKey(giftid))
                        {
                            GameAccountCahche.GetInstance().GameCacheInfo.CurGiftInfo.Init(GameCache.GetInstance().SpecialAwardsData[giftid]);
                            if (GameAccountCahche.GetInstance().GameCacheInfo.CurGiftInfo.Type == GameCacheInfo.GiftInfo.UnLockType.CountDown)
                            {
                                TimeGift.SetActive(true);
                                TimeGift.GetComponent<ActivityUI>().Init();
                            }
                            else
                            {
                                TimeGift.SetActive(false);
                            }
                        }
                        else
                        {
                            GameAccountCahche.GetInstance().GameCacheInfo.CurGiftInfo = null;
                            GameAccountCahche.GetInstance().GameCacheInfo.IsFindGift = false;
                        }
                    }
                    else
                    {
                        GameAccountCahche.GetInstance().GameCacheInfo.CurGiftInfo.LastNum = (GameAccountCahche.GetInstance().GameCacheInfo.CurGiftInfo.FinishTime - DateTime.UtcNow).TotalSeconds;
                        TimeGift.SetActive(true);
                        TimeGift.GetComponent<ActivityUI>().Init();
                    }
                }
                else
                {
                    TimeGift.SetActive(false);
                }
            }
        }
        else
        {
            TimeGift.SetActive(false);
        }
        if (!TimeGift.activeSelf&&!GameAccountCahche.GetInstance().GameCacheInfo.TailEffectList.Contains(15)&& !GameAccountCahche.GetInstance().GameCacheInfo.UnLockGiftList.Contains(15))
            GameAccountCahche.GetInstance().GameCacheInfo.UnLockGiftList.Add(15);

    }
    void Start()
    {
        if (UnityEngine.Application.platform !=  RuntimePlatform.WindowsEditor && UnityEngine.Application.platform != RuntimePlatform.OSXEditor)
        {

        }
        if (GameCache.GetInstance().IntoGame) {
            Camera.main.orthographic = true;
            Camera.main.orthographicSize = 15;
            Camera.main.nearClipPlane = -300;
            CreateGame.Instance.SetPos();
            CreateGame.Instance.ShowMap();
            Player.SetActive(false);
            StartGame();
            return;
        }
        SetSkin(GameAccountCahche.GetInstance().GameCacheInfo.isRandomSkin);
        objStore = Instantiate(Resources.Load("Prefab/UI_Store") as GameObject, gameObject.transform.parent).GetComponent<ShopPanel>();
        objStore.gameObject.SetActive(false);
        if (!GameAccountCahche.GetInstance().GameCacheInfo.IsShowModeNew)
        {
            modeNewObj.SetActive(true);
        }

        if (GameCache.GetInstance().IsDoubleReward)
        {
            GameCache.GetInstance().IsDoubleReward = false;
            MulRewardMsgUI.CreateMulRewardMsg(GameCache.GetInstance().Reward);
        }

        noAds = new List<int>();
        foreach (SkinData skin in GameCache.GetInstance().SkinData.Values) {
            if (skin.UnlockType == (int)ConstData.UnlockType.NoAds) {
                if (!GameAccountCahche.GetInstance().GameCacheInfo.IsShowADS&&!GameAccountCahche.GetInstance().GameCacheInfo.SkinList.Contains(skin.id)) {
                    GameAccountCahche.GetInstance().GameCacheInfo.UnLockGiftList.Add(skin.id);
                }
                noAds.Add(skin.id);
            }
        }

        if (GameCache.GetInstance().isAppleRestoreSuccess) {
            if (ConstData.IsUseSDK)
                FirebaseEvent.NoAdsSuccess();
            GameAccountCahche.GetInstance().GameCacheInfo.IsShowADS = false;
            if (instance)
                instance._ADSBtn.gameObject.SetActive(GameAccountCahche.GetInstance().GameCacheInfo.IsShowADS);
            MessageMgr.Instance.CreateMessageTextureUI(GameCache.GetInstance().TipsData[15].Desc, GameCache.GetInstance().TipsData[17].Desc, instance.noAds.ToArray());
            foreach (int id in instance.noAds) {
                GameAccountCahche.GetInstance().GameCacheInfo.UnLockGiftList.Add(id);
            }
            CheckNew();
            GameCache.GetInstance().isAppleRestoreSuccess = false;
        }
        foreach (string str in GameCache.GetInstance().ReStroeProjectList) {
            foreach (KeyValuePair<int, string> kv in GameCache.GetInstance().PayCode) {
                if (kv.Value == str) {
                    FirebaseEvent.FirebaseEvent_BuyApparel(kv.Key.ToString());
                    GameAccountCahche.GetInstance().GameCacheInfo.UnLockGiftList.Add(kv.Key);
                    break;
                }
            }
        }

        if (GameAccountCahche.GetInstance().GameCacheInfo.TimeUnlockEffectList.Count>0) {
            _SkinBtn.GetComponentInChildren<Animation>().enabled = true;
        }
        else {
            _SkinBtn.GetComponentInChildren<Animation>().enabled = false;
        }
        ADSManage.GetInstance().RequestVideo();
        if (GameCache.GetInstance().gameObject.GetComponent<CheckOnline>() == null)
        {
            GameCache.GetInstance().gameObject.AddComponent<CheckOnline>();
        }
        if (Mathf.Abs((float)Screen.width / Screen.height -0.75f)<=0.01f)
        {
            Player.transform.Find("Random").transform.localScale = Vector3.one*0.9f;
            Player.transform.Find("Random").localPosition = new Vector3(0, 0.2f);
        }
        if (GameAccountCahche.GetInstance().GameCacheInfo.isWin&&GameAccountCahche.GetInstance().GameCacheInfo.winCount==2) {
            GameObject obj=  MessageMgr.Instance.CreateRateUs();
            obj.transform.Find("BackMask/Btn_yes").GetComponent<Button>().onClick.AddListener(() =>
            {
                if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                    return;
                if (Application.platform == RuntimePlatform.Android)
                {
                    AndroidJavaClass jClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaClass ajc_Intent = new AndroidJavaClass("android.content.Intent");
                    AndroidJavaClass ajc_Uri = new AndroidJavaClass("android.net.Uri");
                    AndroidJavaObject ajo_Context = jClass.GetStatic<AndroidJavaObject>("currentActivity");
                    AndroidJavaObject ajo_URL = new AndroidJavaObject("java.lang.String", "market://details?id=" + Application.identifier);
                    AndroidJavaObject ajo_Intent = new AndroidJavaObject("android.content.Intent", ajc_Intent.GetStatic<AndroidJavaObject>("ACTION_VIEW"), ajc_Uri.CallStatic<AndroidJavaObject>("parse", ajo_URL));
                    ajo_Context.Call("startActivity", ajo_Intent);
                }
                MessageMgr.Instance.RemoveMessage(obj);
                Destroy(obj.gameObject);
            });
            obj.transform.Find("BackMask/CloseButton").GetComponent<Button>().onClick.AddListener(()=> {
                Destroy(obj.gameObject);
                MessageMgr.Instance.RemoveMessage(obj);
            });
        }
        if (!skinNewText.gameObject.activeSelf) {
            CheckNew();
        }

        int payIndex = 1;
        foreach (SkinData skin in GameCache.GetInstance().SkinData.Values) {
            if (skin.UnlockType == (int)ConstData.UnlockType.Buy&&!GameCache.GetInstance().PayCode.ContainsKey(skin.id)) {
                GameCache.GetInstance().PayCode.Add(skin.id,"apparel"+payIndex+"_0099");
                payIndex++;
            }
        }



    }
    void OnClickGameMode() {
        SoundManage.GetInstance().PlayerSound(gameObject, "Click1");
        HideBtn();
        GameModesUI.CreateGameModesUI();
    }

    void HideBtn() {
        _SkinBtn.GetComponent<Image>().color = ConstData.HexToColor("606060FF");
        _SkinBtn.transform.Find("Video/Video").GetComponent<Image>().color= ConstData.HexToColor("606060FF");
        _StartNormalBtn.GetComponent<Image>().color = ConstData.HexToColor("606060FF");
        _GameModeBtn.GetComponent<Image>().color = ConstData.HexToColor("606060FF");
        skinNewText.GetComponent<Image>().color = ConstData.HexToColor("606060FF");
        HideOjb.SetActive(false);
    }

    public void ShowBtn() {
        if (GameAccountCahche.GetInstance().GameCacheInfo.IsShowModeNew&&modeNewObj.activeSelf) {
            modeNewObj.SetActive(false);

        }
        _SkinBtn.GetComponent<Image>().color = Color.white;
        _SkinBtn.transform.Find("Video/Video").GetComponent<Image>().color = Color.white;
        _StartNormalBtn.GetComponent<Image>().color = Color.white;
        _GameModeBtn.GetComponent<Image>().color = Color.white;
        skinNewText.GetComponent<Image>().color = Color.white;
        HideOjb.SetActive(true);
    }

    public void SetStartSkin() {
        switch (CreateGame.GameMode) {
            case ConstData.GameMode.Solo:
                _StartNormalBtn.GetComponent<Image>().sprite= Resources.Load("UI/Btn_start1_classic_solo", typeof(Sprite)) as Sprite;
                SpriteState _StartNormalBtnSpirit = _StartNormalBtn.spriteState;
                _StartNormalBtnSpirit.highlightedSprite = Resources.Load("UI/Btn_start1_classic_solo", typeof(Sprite)) as Sprite; //高亮显示改变图片
                _StartNormalBtnSpirit.disabledSprite = Resources.Load("UI/Btn_start1_classic_solo", typeof(Sprite)) as Sprite; //禁用改变图片
                _StartNormalBtnSpirit.pressedSprite = Resources.Load("UI/Btn_start2_classic_solo", typeof(Sprite)) as Sprite; //按下去改变图片
                _StartNormalBtn.spriteState = _StartNormalBtnSpirit;
                break;
            case ConstData.GameMode.Normal:
                _StartNormalBtn.GetComponent<Image>().sprite= Resources.Load("UI/Btn_start1_classic", typeof(Sprite)) as Sprite;
                SpriteState _StartNormalBtnSpirit1 = _StartNormalBtn.spriteState;
                _StartNormalBtnSpirit1.highlightedSprite = Resources.Load("UI/Btn_start1_classic", typeof(Sprite)) as Sprite; //高亮显示改变图片
                _StartNormalBtnSpirit1.disabledSprite = Resources.Load("UI/Btn_start1_classic", typeof(Sprite)) as Sprite; //禁用改变图片
                _StartNormalBtnSpirit1.pressedSprite = Resources.Load("UI/Btn_start2_classic", typeof(Sprite)) as Sprite; //按下去改变图片
                _StartNormalBtn.spriteState = _StartNormalBtnSpirit1;
                break;
            case ConstData.GameMode.Chicken:
                _StartNormalBtn.GetComponent<Image>().sprite = Resources.Load("UI/Btn_start1_battle", typeof(Sprite)) as Sprite;
                SpriteState _StartNormalBtnSpirit2 = _StartNormalBtn.spriteState;
                _StartNormalBtnSpirit2.highlightedSprite = Resources.Load("UI/Btn_start1_battle", typeof(Sprite)) as Sprite; //高亮显示改变图片
                _StartNormalBtnSpirit2.disabledSprite = Resources.Load("UI/Btn_start2_battle", typeof(Sprite)) as Sprite; //禁用改变图片
                _StartNormalBtnSpirit2.pressedSprite = Resources.Load("UI/Btn_start2_battle", typeof(Sprite)) as Sprite; //按下去改变图片
                _StartNormalBtn.spriteState = _StartNormalBtnSpirit2;
                break;
        }
    }


    public void CheckNew() {

        if (objStore.GetNewUnlock(ConstData.SkinType.ModelSkin, false) || objStore.GetNewUnlock(ConstData.SkinType.Tail, false)) {
            skinNewText.gameObject.SetActive(true);
        }
    }



    void SetSkin(bool isRandom)
    {      
        if (!isRandom)
        {
            SkinData sd = GameCache.GetInstance().SkinData[GameAccountCahche.GetInstance().GameCacheInfo.CurSkin];
            if (Player.transform.Find("Character"))
            {
                if (sd.Model != curModelID)
                {
                    GameAccountCahche.GetInstance().GameCacheInfo.CurModelID = sd.Model;
                    Destroy(Player.transform.Find("Character").gameObject);
                    CreteRole(sd.Model);
                }
            }
            else
            {
                CreteRole(GameAccountCahche.GetInstance().GameCacheInfo.CurModelID);
            }
            Player.transform.Find("Character").gameObject.SetActive(true);
            Player.transform.Find("Random").gameObject.SetActive(false);

            StartCoroutine(ChangeSkin(sd.Resource));
        }       
        else
        {
            if (Player.transform.Find("Character"))
            {
                Player.transform.Find("Character").gameObject.SetActive(false);
            }               
            Player.transform.Find("Random").gameObject.SetActive(true);
        }                 
    }

    IEnumerator ChangeSkin(string path)
    {
        yield return null;
        Transform tr = Player.transform.Find("Character/" + ConstData.ModelSkin);
        if (tr)
        {
            Material[] materials = tr.GetComponent<SkinnedMeshRenderer>().materials;
            if (materials.Length > 0)
            {
                materials[0] = Resources.Load(path, typeof(Material)) as Material;
                tr.GetComponent<SkinnedMeshRenderer>().materials = materials;
            }
        }
        else
        {
            D.Log("预制体" + " " + transform.name + " " + "找到不到Skin节点");
        }
        OldSkin = GameAccountCahche.GetInstance().GameCacheInfo.CurSkin;
        tr = Player.transform.Find("Character/" + ConstData.ApparelEffect);
        if (GameAccountCahche.GetInstance().GameCacheInfo.CurApparel!= -1)
        {
            tr.gameObject.SetActive(true);
            tr.GetComponent<MeshFilter>().sharedMesh = Resources.Load<GameObject>(GameCache.GetInstance().SkinData[GameAccountCahche.GetInstance().GameCacheInfo.CurApparel].Resource).GetComponent<MeshFilter>().sharedMesh;
            tr.GetComponent<MeshRenderer>().sharedMaterial= Resources.Load<Material>(GameCache.GetInstance().SkinData[GameAccountCahche.GetInstance().GameCacheInfo.CurApparel].Resource);
        }
        else
        {
            tr.gameObject.SetActive(false);
        }
    }

    private void CreteRole(int modelID)
    {
        curModelID = modelID;
        ModelData md = GameCache.GetInstance().ModelData[modelID];
        GameObject character = Instantiate(Resources.Load(md.Resouce)) as GameObject;
        character.name = "Character";

        character.transform.SetParent(Player.transform);
        character.transform.localPosition = Vector3.zero;
        character.transform.localRotation = Quaternion.Euler(Vector3.zero);
        character.transform.localScale = Vector3.one;
        Destroy(character.GetComponent<Rigidbody>());
        Destroy(character.GetComponent<CapsuleCollider>());
        Destroy(character.transform.Find("Character/LabelSign").gameObject);
        Destroy(character.transform.Find("Character/EatBox").gameObject);
    }

    private Camera UICamera;

    private int curModelID;
    private ShopPanel objStore;
    public List<int> noAds;
    public WatchVideoUI WatchVideoGift;
    public GameObject HideOjb;
    void Update()
    {
        if (_PlayerName.text == "HAWK.IO.20180831")
        {
            MyDebug.isShow = true;
        }
        else if (_PlayerName.text.Length>=16&&_PlayerName.text.Substring(0, 16) == "HAWK.IO.20180832")
        {
            if (!isAdmin) {
                foreach (KeyValuePair<int,SkinData> skin in GameCache.GetInstance().SkinData)
                {
                    if(skin.Value.Type==(int)ConstData.SkinType.ModelSkin&& !GameAccountCahche.GetInstance().GameCacheInfo.SkinList.Contains(skin.Key))
                        GameAccountCahche.GetInstance().GameCacheInfo.SkinList.Add(skin.Key);
                    else if (skin.Value.Type == (int)ConstData.SkinType.Tail&& !GameAccountCahche.GetInstance().GameCacheInfo.TailEffectList.Contains(skin.Key))
                        GameAccountCahche.GetInstance().GameCacheInfo.TailEffectList.Add(skin.Key);
                    else if (skin.Value.Type == (int)ConstData.SkinType.Apparel&&!GameAccountCahche.GetInstance().GameCacheInfo.ApparelList.Contains(skin.Key)) {
                        GameAccountCahche.GetInstance().GameCacheInfo.ApparelList.Add(skin.Key);
                    }
                }
            }
            isAdmin = true;
        }
        else
        {
            MyDebug.isShow = false;
            isAdmin = false;
        }

        if (Input.GetMouseButton(0))
        {
            Vector3 pos = UICamera.ScreenToWorldPoint(Input.mousePosition);
            Ray rayui = new Ray(pos, Vector3.forward);
            RaycastHit[] hitInfos = Physics.RaycastAll(rayui, 1000, LayerMask.GetMask("UI"));
            bool isUI = false;
            for (int i = 0; i < hitInfos.Length; i++)
            {
                if (hitInfos[i].collider.gameObject == RotArea.gameObject)
                {
                    isUI = true;
                }
            }
            if (isUI)
            {
                OnClickRotArea();
            }
        }
    }

    void OnClickRotArea()
    {
        Vector3 angle = Player.transform.localRotation.eulerAngles;
        angle.y -= Input.GetAxis("Mouse X") * 10;
        Player.transform.localRotation = Quaternion.Euler(angle.x,angle.y,angle.z);
    }
    bool isAdmin;
    void OnClickADS()
    {
        SoundManage.GetInstance().PlayerSound(gameObject, "Click1");
        MessageMgr.Instance.CreateMessageTextureUI(GameCache.GetInstance().TipsData[22].Desc, GameCache.GetInstance().TipsData[20].Desc + noAds.Count + GameCache.GetInstance().TipsData[26].Desc, noAds.ToArray(),true,()=> {
            if (ConstData.IsUseSDK) {
                FirebaseEvent.ClickAds();
                if (Application.platform == RuntimePlatform.Android)
                {
                    Google_InApp_billing.Instatce.Pay("blockads1_0299", "0");
                }
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    Apple_InApp.Instatce().Pay("blockads1_0299");
                }
            }
        });       
    }

    void OnClickSetting()
    {
        if (ConstData.IsUseSDK) {
            FirebaseEvent.ClickSet();
        }
        SoundManage.GetInstance().PlayerSound(gameObject, "Click1");
        GameObject obj = Instantiate(Resources.Load("Prefab/UI_Setting")) as GameObject;
        if (obj)
        {
            obj.transform.SetParent(gameObject.transform.parent);
            obj.GetComponent<RectTransform>().offsetMin = Vector2.zero;
            obj.GetComponent<RectTransform>().offsetMax = Vector2.zero;//自适应
            obj.transform.localScale = Vector3.one;
        }
    }
    void OnClickStart(ConstData.GameMode mode)
    {      
        CreateGame.GameMode = mode;
        SoundManage.GetInstance().PlayerSound(gameObject, "Click1");     
        if (GameAccountCahche.GetInstance().GameCacheInfo.isRandomSkin)
        {
            FirebaseEvent.FirebaseEvent_RandomSkin();   
            if (GameAccountCahche.GetInstance().GameCacheInfo.SkinList.Count <= 1)
            {
                GameAccountCahche.GetInstance().GameCacheInfo.CurSkin = GameAccountCahche.GetInstance().GameCacheInfo.SkinList[UnityEngine.Random.Range(0, GameAccountCahche.GetInstance().GameCacheInfo.SkinList.Count)];
            }
            else
            {
                int id = GameAccountCahche.GetInstance().GameCacheInfo.SkinList[UnityEngine.Random.Range(0, GameAccountCahche.GetInstance().GameCacheInfo.SkinList.Count)];
                while (id == GameAccountCahche.GetInstance().GameCacheInfo.CurSkin)
                {
                    id = GameAccountCahche.GetInstance().GameCacheInfo.SkinList[UnityEngine.Random.Range(0, GameAccountCahche.GetInstance().GameCacheInfo.SkinList.Count)];
                }
                if (GameAccountCahche.GetInstance().GameCacheInfo.CurModelID != GameCache.GetInstance().SkinData[id].Model)
                {
                    GameAccountCahche.GetInstance().GameCacheInfo.CurModelID = GameCache.GetInstance().SkinData[id].Model;
                }
                GameAccountCahche.GetInstance().GameCacheInfo.CurSkin = id;
            }
        }
        if (GameAccountCahche.GetInstance().GameCacheInfo.isRandomTail)
        {
            FirebaseEvent.FirebaseEvent_RandomTail();         
            if (GameAccountCahche.GetInstance().GameCacheInfo.TailEffectList.Count <= 1)
            {
                GameAccountCahche.GetInstance().GameCacheInfo.CurTailEffect = GameAccountCahche.GetInstance().GameCacheInfo.TailEffectList[UnityEngine.Random.Range(0, GameAccountCahche.GetInstance().GameCacheInfo.TailEffectList.Count)];
            }
            else
            {
                int id = GameAccountCahche.GetInstance().GameCacheInfo.TailEffectList[UnityEngine.Random.Range(0, GameAccountCahche.GetInstance().GameCacheInfo.TailEffectList.Count)];
                while (id == GameAccountCahche.GetInstance().GameCacheInfo.CurTailEffect)
                {
                    id = GameAccountCahche.GetInstance().GameCacheInfo.TailEffectList[UnityEngine.Random.Range(0, GameAccountCahche.GetInstance().GameCacheInfo.TailEffectList.Count)];
                }
                GameAccountCahche.GetInstance().GameCacheInfo.CurTailEffect = id;
            }
        }
        if (OldSkin != GameAccountCahche.GetInstance().GameCacheInfo.CurSkin)
        {
            PlayerManage.Instance.ResetOtherPlayerSkin();
        }
        GameAccountCahche.GetInstance().GameCacheInfo.Name = _PlayerName.text;
        RandomMap();
    }

    private void StartGame()
    {
        switch (CreateGame.GameMode)
        {
            case ConstData.GameMode.Solo:
                OnSoloBtnClick();
                break;
            case ConstData.GameMode.Normal:
                CreateGame.Instance.CreateOtherPlayer();
                OnSoloBtnClick();
                break;
            case ConstData.GameMode.Chicken:
                CreateGame.Instance.CreateOtherPlayer();
                OnSoloBtnClick();
                break;
        }
    }

    void RandomMap()
    {
        if (GameCache.GetInstance().UseMapNum.Count ==0) {
            foreach (KeyValuePair<int, MapData> md in GameCache.GetInstance().MapData)
            {
                GameCache.GetInstance().UseMapNum.Add(md.Key, 0);
            }
        }

        int index = UnityEngine.Random.Range(1, GameCache.GetInstance().MapData.Count + 1);
        while (GameCache.GetInstance().UseMapNum[index] >= 2)
        {
            index = UnityEngine.Random.Range(1, GameCache.GetInstance().MapData.Count + 1);
        }
        for (int i = 1; i <= GameCache.GetInstance().UseMapNum.Count; i++)
        {
            if (index == i)
            {
                GameCache.GetInstance().UseMapNum[i]++;
            }
            else
            {
                GameCache.GetInstance().UseMapNum[i] = 0;
            }
        }
        GameAccountCahche.GetInstance().GameCacheInfo.CurMapId = index;
        LoadingUI.LoadScene("Game" + GameAccountCahche.GetInstance().GameCacheInfo.CurMapId.ToString());
        GameCache.GetInstance().IntoGame = true;
    }
    void OnClickSkin()
    {
        if (ConstData.IsUseSDK) {
            FirebaseEvent.ClickSkin();
        }       
        HideStartUI();
        SoundManage.GetInstance().PlayerSound(gameObject, "Click1");
        if(objStore==null)
        { 
            objStore = Instantiate(Resources.Load("Prefab/UI_Store") as GameObject).GetComponent<ShopPanel>();
            objStore.transform.SetParent(gameObject.transform.parent, false);
        }
        objStore.gameObject.SetActive(true);
        objStore.Show();
        if (skinNewText.gameObject.activeSelf) {
            skinNewText.gameObject.SetActive(false);
        }

    }

    void OnSoloBtnClick()
    {       
        if (_PlayerName.text != OldName&&_PlayerName.text!=string.Empty&&ConstData.IsUseSDK) {
            FirebaseEvent.SetName(_PlayerName.text);
        }

        if (_PlayerName.text == string.Empty)
        {
            _PlayerName.text = OldName;
            GameAccountCahche.GetInstance().GameCacheInfo.Name = OldName;
        }
        PlayerManage.GetInstance().MainPlayer._CurName = GameAccountCahche.GetInstance().GameCacheInfo.Name;
        WaitingUI.CreateWaitingUI(WaitingUI.WaiteType.Start);
        GameAccountCahche.GetInstance().Save();
        if (ConstData.IsUseSDK) {
            FirebaseEvent.ClickStart();          
        }
        CreateGame.Instance.ShowOrHideAllPlayer(true);       
        ADSManage.GetInstance().RequestVideo();
        PlayerManage.Instance.DestoryRoboatTempNameUI();
        Destroy(gameObject);
    }

    public void ShowStartUI(bool isRandom)
    {
        Other.SetActive(true);
        Player.SetActive(true);
        SetSkin(isRandom);
    }

    public void HideStartUI()
    {
        Other.SetActive(false);
        Player.SetActive(false);
    }
    bool CheckIsLiuHai()
    {
        Debug.Log(Screen.height + "  " + Screen.width);
        if ((Screen.height == 2436 && Screen.width == 1125)|| (Screen.height == 1792 && Screen.width == 828)|| (Screen.height == 2688 && Screen.width == 1242))
        {
            return true;
        }
        return false;
    }
}
