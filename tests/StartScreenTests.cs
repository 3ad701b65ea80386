/*
 * Sets save fields on Info, starts the game with Host.Start and checks the start screen. It covers
 * grade, experience and name, the timed gift countdown and its hand-over to the next gift, the
 * match buttons, random skin and tail, mode choice, the no-ads and rate-us popups, settings, the
 * preview drag and the name-field debug codes. Some tests call Fresh partway through to run a
 * second case on a reset engine and an empty save.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartScreenTests : GameTest
{
    [Fact]
    public void ShowsGradeExpNameAndMarks()
    {
        Info.CurGradingExp = 40;
        Info.Name = "Ann";
        Host.Start();
        Assert.Equal("Bronze", TextOf(S + "GradeName"));
        Assert.Equal(ConstData.HexToColor("CD7F32FF"), Obj(S + "GradeName").GetComponent<Text>().color);
        Assert.Equal("UI/Grade1", ImageOf(S + "GradeImage").sprite.name);
        // 40 exp of the first grade's 100 gives Bronze in CD7F32, the text 40 / 100 and a bar
        // filled to 0.4.
        Assert.Equal("40 / 100", TextOf(S + "ExpValue"));
        // The last argument compares to 3 decimal places.
        Assert.Equal(0.4f, ImageOf(S + "GradeExp").fillAmount, 3);
        Assert.Equal("Ann", Obj(S + "PlayerName").GetComponent<InputField>().text);
        // A new player sees the ads button and a New mark on the mode button, but none on the skin
        // button.
        Assert.True(Active(S + "HideObj/ADSButton"));
        Assert.True(Active(S + "ModeButton/New"));
        Assert.False(Active(S + "SkinButton/New"));
    }

    [Fact]
    public void NewPlayerGetsTheFirstGiftsCountdown()
    {
        Host.Start();
        Assert.Equal(1, Info.CurGiftInfo.GrifID);
        Assert.True(Active(S + "TimeGift"));
        // StartsWith leaves the seconds free, since they depend on how long the start takes.
        Assert.StartsWith("00:59:", TextOf(S + "TimeGift/Time"));
        // Tail 15 is not given while a gift countdown is running.
        Assert.DoesNotContain(15, Info.UnLockGiftList);
    }

    // The save holds gift id's countdown, already run out, when the start screen starts.
    private static void StartWithGiftRunOut(int id)
    {
        Info.CurGiftInfo = new GameCacheInfo.GiftInfo();
        // Init fills the gift from SpecialAwardsData; only FinishTime is then moved into the past.
        Info.CurGiftInfo.Init(GameCache.GetInstance().SpecialAwardsData[id]);
        Info.CurGiftInfo.FinishTime = DateTime.UtcNow.AddSeconds(-1);
        Host.Start();
    }

    [Fact]
    public void RunOutGiftIsGrantedAndTheNextStarts()
    {
        StartWithGiftRunOut(1);
        // When gift 1 runs out, a Congratulations message shows skin 7, 7 goes into
        // UnLockGiftList, the skin button is marked New, and gift 2 starts its own countdown.
        Assert.Equal("Congratulations", TextOf("UIRoot/Canvas/UI_Message(Clone)/BackMask/Title"));
        Assert.NotNull(Obj("UIRoot/Canvas/UI_Message(Clone)/BackMask/Skins/Skin7"));
        Assert.True(Active(S + "SkinButton/New"));
        Assert.Contains(7, Info.UnLockGiftList);
        Assert.Equal(2, Info.CurGiftInfo.GrifID);
        Assert.True(Active(S + "TimeGift"));
    }

    [Fact]
    public void LastGiftEndsTheGiftsAndWithNoGiftTail15IsGiven()
    {
        // Gift 2 is the last one: CurGiftInfo becomes null, IsFindGift false and the countdown
        // hides, and tail 15 is then given.
        StartWithGiftRunOut(2);
        Assert.Null(Info.CurGiftInfo);
        Assert.False(Info.IsFindGift);
        Assert.False(Active(S + "TimeGift"));
        Assert.Equal(new int[] { 15 }, Info.UnLockGiftList.ToArray());

        // On a new save, IsFindGift false alone is enough to give tail 15 at the start, and it
        // appears only once.
        Fresh();
        Info.IsFindGift = false;
        Host.Start();
        Assert.Equal(new int[] { 15 }, Info.UnLockGiftList.ToArray());
    }

    [Theory]
    [InlineData("SoloButton", 0)]
    [InlineData("NormalButton", 3)]
    [InlineData("ChickenButton", 3)]
    public void StartButtonStartsAMatch(string button, int robots)
    {
        Host.Start();
        Run("type " + S + "PlayerName Ann", "click " + S + "Start/" + button);
        // The click loads the scene for the drawn map right away. The map, the players and the
        // waiting screen are checked only after two more frames.
        Assert.Equal("Game" + Info.CurMapId, SceneManager.GetActiveScene().name);
        Run("frames 2");
        Assert.Null(GameObject.Find("UIRoot/Canvas/UI_StartUI"));
        Assert.NotNull(GameObject.Find("UIRoot/Canvas/UI_Waiting(Clone)"));
        Assert.NotNull(GameObject.Find("Map"));
        Assert.Equal(robots + 1, GameObject.Find("PlayerManage").transform.childCount);
        Assert.Equal("Ann", TextOf("PlayerManage/MainPlayer/Character/Character/LabelSign"));
        Assert.True(Active("PlayerManage/MainPlayer"));
        // By then the save file already holds the name typed into the field.
        string save = File.ReadAllText(Path.Combine(Application.persistentDataPath, "GameCacheInfo.json"));
        Assert.Contains("\"Name\":\"Ann\"", save);
    }

    [Fact]
    public void RandomSkinAndTailAreDrawnAtTheStart()
    {
        Info.isRandomSkin = true;
        Info.isRandomTail = true;
        // The player owns skins 1 and 7 and tails 12 and 15, with 12 equipped. The start is
        // expected to pick skin 7 on model 2 and tail 15.
        Info.SkinList.AddRange(new int[] { 1, 7 });
        Info.TailEffectList.AddRange(new int[] { 12, 15 });
        Info.CurTailEffect = 12;
        Host.Start();
        Run("click " + S + "Start/NormalButton");
        Assert.Equal(7, Info.CurSkin);
        Assert.Equal(2, Info.CurModelID);
        Assert.Equal(15, Info.CurTailEffect);
    }

    [Fact]
    public void ModeChoiceChangesTheStartButton()
    {
        Host.Start();
        Run("click " + S + "ModeButton");
        // While the mode popup is open, the skin button is greyed to 606060 and HideObj is hidden.
        // Both come back once a mode is picked.
        Assert.Equal(ConstData.HexToColor("606060FF"), ImageOf(S + "SkinButton").color);
        Assert.False(Active(S + "HideObj"));
        Run("click UIRoot/Canvas/UI_GameModes(Clone)/BackMask/Chicken", "frames 1");
        Assert.Equal(ConstData.GameMode.Chicken, CreateGame.GameMode);
        // Chicken mode swaps the normal start button's normal and pressed sprites for the battle
        // ones.
        Assert.Equal("UI/Btn_start1_battle", ImageOf(S + "Start/NormalButton").sprite.name);
        Assert.Equal("UI/Btn_start2_battle", Obj(S + "Start/NormalButton").GetComponent<Button>().spriteState.pressedSprite.name);
        Assert.Equal(Color.white, ImageOf(S + "SkinButton").color);
        Assert.True(Active(S + "HideObj"));
        // Picking a mode clears the mode button's New mark and closes the popup.
        Assert.False(Active(S + "ModeButton/New"));
        Assert.Null(GameObject.Find("UIRoot/Canvas/UI_GameModes(Clone)"));
    }

    [Fact]
    public void NoAdsBuyIsAnsweredUnpaid()
    {
        Host.Start();
        Run("click " + S + "HideObj/ADSButton");
        Assert.Equal("Remove ads and get 2 skins", TextOf("UIRoot/Canvas/UI_Message(Clone)/BackMask/Desc"));
        Assert.NotNull(Obj("UIRoot/Canvas/UI_Message(Clone)/BackMask/Skins/Skin14"));
        Run("click UIRoot/Canvas/UI_Message(Clone)/BackMask/BuyButton");
        // The unpaid answer leaves IsShowADS true, yet the popup still closes.
        Assert.Contains("pay blockads1_0299 (0): unpaid", Log.ToString());
        Assert.True(Info.IsShowADS);
        Assert.Null(GameObject.Find("UIRoot/Canvas/UI_Message(Clone)"));
    }

    [Fact]
    public void SettingsOpenAndClose()
    {
        Host.Start();
        Run("click " + S + "HideObj/SettingButton");
        Assert.True(Active("UIRoot/Canvas/UI_Setting(Clone)"));
        Run("click UIRoot/Canvas/UI_Setting(Clone)/BackMask/CloseButton");
        Assert.Null(GameObject.Find("UIRoot/Canvas/UI_Setting(Clone)"));
    }

    [Fact]
    public void DragOnTheRotateAreaTurnsThePreview()
    {
        Host.Start();
        Run("drag 3");
        // The drag command with 3 is expected to leave the preview turned to -30 about y.
        Assert.Equal(-30f, Obj("SkinStart(Clone)").transform.localRotation.eulerAngles.y);
    }

    [Fact]
    public void DebugCodes()
    {
        Host.Start();
        // The first code turns the debug display on. The second gives 11 skins and 2 apparels, and
        // a skin removed after it stays removed a frame later. Typing an ordinary name turns the
        // display off again.
        Run("type " + S + "PlayerName HAWK.IO.20180831");
        Assert.True(MyDebug.isShow);
        Run("type " + S + "PlayerName HAWK.IO.20180832");
        Assert.Equal(11, Info.SkinList.Count);
        Assert.Equal(2, Info.ApparelList.Count);
        Info.SkinList.Remove(2);
        Run("frames 1");
        Assert.DoesNotContain(2, Info.SkinList);
        Run("type " + S + "PlayerName Ann");
        Assert.False(MyDebug.isShow);
    }

    [Fact]
    public void RateUsOpensAfterTheSecondWin()
    {
        // A win with winCount 2 opens the rate-us popup at the start. Its yes button logs the
        // store link and the Android startActivity call, then closes the popup.
        Info.isWin = true;
        Info.winCount = 2;
        Host.Start();
        Run("click UIRoot/Canvas/UI_RateUs(Clone)/BackMask/Btn_yes");
        Assert.Contains("market://details?id=com.company.game", Log.ToString());
        Assert.Contains("currentActivity.startActivity(android.content.Intent)", Log.ToString());
        Assert.Null(GameObject.Find("UIRoot/Canvas/UI_RateUs(Clone)"));

        // On an iPhone there is no Android bridge to call, and the popup still closes.
        Fresh();
        Info.isWin = true;
        Info.winCount = 2;
        Host.Start();
        // The platform is set after Start, so only the yes button's handling runs as on an iPhone.
        Application.platform = RuntimePlatform.IPhonePlayer;
        Run("click UIRoot/Canvas/UI_RateUs(Clone)/BackMask/Btn_yes");
        Assert.Null(GameObject.Find("UIRoot/Canvas/UI_RateUs(Clone)"));
    }
}
