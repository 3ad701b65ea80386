/*
 * Checks game rules through the UI and the save model. It covers shop section sizes and tile reuse
 * between tabs, the k style of point counts, hex color parsing, the map draw, the save round trip,
 * and moving finished time unlocks into the gift list.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void EachSectionIsSizedByItsOwnCountAndTilesAreReusedAcrossTabs()
    {
        OpenShop();
        // Active tiles per section, in the order Random, Grade, Ads, Gift, Achieve, Forsale, on
        // the skin tab the shop opens with.
        Assert.Equal(new int[] { 1, 1, 1, 2, 3, 1 }, new int[] { Tiles("Random"), Tiles("Grade"), Tiles("Ads"), Tiles("Gift"), Tiles("Achieve"), Tiles("Forsale") });
        // The Achieve section is expected to be 225 high while it shows its 3 tiles.
        Assert.Equal(225f, Obj(C + "Achieve").GetComponent<RectTransform>().sizeDelta.y);
        Run("click " + P + "TailButton");
        Assert.Equal(new int[] { 1, 0, 1, 2, 0, 0 }, new int[] { Tiles("Random"), Tiles("Grade"), Tiles("Ads"), Tiles("Gift"), Tiles("Achieve"), Tiles("Forsale") });
        Assert.False(Active(C + "AchieveSplit"));
        Assert.True(Active(C + "AdsSplit"));
        // On the tail tab the Achieve section still holds its 3 children, none of them active.
        // Tiles are hidden rather than destroyed, and the skin tab shows them again.
        Assert.Equal(3, Obj(C + "Achieve").transform.childCount);
        Run("click " + P + "SkinButton");
        Assert.Equal(3, Tiles("Achieve"));
        Assert.True(Active(C + "AchieveSplit"));
        // A new player's third Achieve tile counts 0 of its 5.
        Assert.Equal("0/5", TextOf(C + "Achieve/#2/Desc/desc"));
    }

    [Fact]
    public void PointsUseTheKStyleFrom1000()
    {
        Info.grossPts = 2500;
        OpenShop();
        // 2500 points show as 2.5k and the 10000 target as 10k, while 999 stays as written.
        Assert.Equal("2.5k/10k", TextOf(C + "Achieve/#1/Desc/desc"));
        Fresh();
        Info.grossPts = 999;
        OpenShop();
        Assert.Equal("999/10k", TextOf(C + "Achieve/#1/Desc/desc"));
    }

    [Fact]
    public void HexToColorReadsRedGreenBlueAlpha()
    {
        // The pairs are red, green, blue and alpha in that order: FF gives 1, 80 gives 128/255, 00
        // gives 0 and 40 gives 64/255.
        Assert.Equal(new Color(1f, 128 / 255f, 0f, 64 / 255f), ConstData.HexToColor("FF800040"));
    }

    [Fact]
    public void EveryMapCanBeDrawnAndNoneAThirdTimeInARow()
    {
        Host.Start();
        List<int> drawn = new List<int>();
        for (int i = 0; i < 60; i++)
        {
            Run("click " + S + "Start/SoloButton");
            drawn.Add(Info.CurMapId);
            // Clearing IntoGame and reloading the Start scene lets the next Solo click draw a map
            // again. Two frames are run before that click.
            GameCache.GetInstance().IntoGame = false;
            SceneManager.LoadScene("Start");
            Run("frames 2");
        }
        // Over 60 draws, each of maps 1 to 3 must come up.
        Assert.Equal(new int[] { 1, 2, 3 }, new SortedSet<int>(drawn));
        for (int i = 2; i < drawn.Count; i++)
        {
            Assert.False(drawn[i] == drawn[i - 1] && drawn[i] == drawn[i - 2]);
        }
    }

    [Fact]
    public void SaveRoundTrips()
    {
        Info.Name = "Ann";
        Info.SkinList.Add(7);
        Info.TimeUnlockEffectList.Add(new GameCacheInfo.TimeUnlockEffect { id = 15, needWatchAdsCount = 1 });
        Info.CurGiftInfo = new GameCacheInfo.GiftInfo();
        Info.CurGiftInfo.Init(GameCache.GetInstance().SpecialAwardsData[2]);
        DateTime finish = Info.CurGiftInfo.FinishTime;
        GameAccountCahche.GetInstance().Save();
        // Setting the private static instance field to null drops the singleton. The checks below
        // then go through a new instance, not the object that was saved.
        typeof(GameAccountCahche).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Assert.Equal("Ann", Info.Name);
        Assert.Equal(new int[] { 7 }, Info.SkinList.ToArray());
        Assert.Equal(1, Info.GetTimeUnlockEffectInfo(15).needWatchAdsCount);
        Assert.Equal(GameCacheInfo.GiftInfo.UnLockType.CountDown, Info.CurGiftInfo.Type);
        Assert.Equal(finish, Info.CurGiftInfo.FinishTime);
        // CurApparel was never set, so -1 is expected after the reload.
        Assert.Equal(-1, Info.CurApparel);
    }

    [Fact]
    public void CheckNewUnlockEffectMovesTheFinishedOnesToTheGifts()
    {
        Info.TimeUnlockEffectList.Add(new GameCacheInfo.TimeUnlockEffect { id = 7, needWatchAdsCount = 0 });
        Info.TimeUnlockEffectList.Add(new GameCacheInfo.TimeUnlockEffect { id = 17, needWatchAdsCount = 0 });
        Info.TimeUnlockEffectList.Add(new GameCacheInfo.TimeUnlockEffect { id = 15, needWatchAdsCount = 1 });
        // Entries 7 and 17 need no more ads, so they move to UnLockGiftList in list order. Entry
        // 15 still needs one ad and stays as the only entry.
        Info.CheckNewUnlockEffect();
        Assert.Equal(new int[] { 7, 17 }, Info.UnLockGiftList.ToArray());
        Assert.Equal(15, Info.TimeUnlockEffectList[0].id);
        Assert.Single(Info.TimeUnlockEffectList);
    }
}
