/*
 * Drives the shop opened from the start screen's skin button. It checks which tab and colors the
 * shop opens with, each tile's state, earned and ad-watched unlocks, equipping versus previewing,
 * the random and unequip button, purchases answered unpaid, closing and reopening, and
 * RefreshPanel. Each test sets the save fields on Info first and then calls OpenShop.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    [Fact]
    public void OpensOnTheSkinTabWithTheCounters()
    {
        Info.killPlayerCount = 3;
        Info.grossPts = 2500;
        Info.winCount = 1;
        OpenShop();
        Assert.False(Active(S));
        // The chosen tab's button is white and the other tab buttons are dark grey, 545454.
        Assert.Equal(Color.white, ImageOf(P + "SkinButton").color);
        Assert.Equal(ConstData.HexToColor("545454FF"), ImageOf(P + "TailButton").color);
        Assert.Equal("3", TextOf(P + "Achievement/Kill/num"));
        Assert.Equal("2500", TextOf(P + "Achievement/Pts/num"));
        Assert.Equal("1", TextOf(P + "Achievement/Win/num"));
    }

    [Fact]
    public void OpensOnTheTailTabWhileATailUnlockIsPending()
    {
        // With IsFindGift false, tail 15 is given as the start screen comes up. The shop then
        // opens on the tail tab, with 15 already in TailEffectList and its Gift tile marked New.
        Info.IsFindGift = false;
        OpenShop();
        Assert.Equal(Color.white, ImageOf(P + "TailButton").color);
        Assert.Contains(15, Info.TailEffectList);
        Assert.True(Active(C + "Gift/#1/New"));
    }

    [Fact]
    public void SkinTabShowsEachTilesState()
    {
        OpenShop();
        // The Random tile starts out selected for a new player: white image, no price, Select
        // shown.
        Assert.Equal(Color.white, ImageOf(C + "Random/#1/Image").color);
        Assert.False(Active(C + "Random/#1/Price"));
        Assert.True(Active(C + "Random/#1/Select"));
        // A locked tile's image is dimmed to 515151. Grade #0 shows its 100 exp need without an
        // icon.
        Assert.Equal(ConstData.HexToColor("515151FF"), ImageOf(C + "Grade/#0/Image").color);
        Assert.Equal("100 exp", TextOf(C + "Grade/#0/Desc/desc"));
        Assert.False(Active(C + "Grade/#0/Desc/Image"));
        Assert.Equal("5", TextOf(C + "Ads/#0/Price/desc"));
        Assert.Equal("3 Ads Left", TextOf(C + "Gift/#0/WatchAds/Text"));
        // The WatchAds button stays disabled until its tile is chosen (see
        // WatchingAdsDownToTheGrant).
        Assert.False(Obj(C + "Gift/#0/WatchAds").GetComponent<Button>().enabled);
        Assert.Equal("No Ads", TextOf(C + "Gift/#1/Desc/desc"));
        Assert.Equal("0/10", TextOf(C + "Achieve/#0/Desc/desc"));
        // Placeholder sprites keep their full Resources path as their name, which is what this
        // compares.
        Assert.Equal("UI/Store_icon_kill", ImageOf(C + "Achieve/#0/Desc/Image").sprite.name);
        Assert.Equal("$0.99", TextOf(C + "Forsale/#0/ForSale/Text"));
        Assert.True(Active(C + "ForsaleSplit"));
    }

    [Fact]
    public void EarnedUnlockIsGrantedWithItsNewMark()
    {
        // 10 kills reach the first Achieve target of 10, so opening the shop grants skin 9 and
        // marks its tile New. Tapping the tile clears the mark.
        Info.killPlayerCount = 10;
        OpenShop();
        Assert.Contains(9, Info.SkinList);
        Assert.Equal(Color.white, ImageOf(C + "Achieve/#0/Image").color);
        Assert.True(Active(C + "Achieve/#0/New"));
        Run("click " + C + "Achieve/#0");
        Assert.False(Active(C + "Achieve/#0/New"));
    }

    [Fact]
    public void TappingAnUnlockedTileEquipsItAndALockedOneOnlyPreviews()
    {
        Info.SkinList.Add(7);
        OpenShop();
        // The old preview is kept so the test can check that equipping destroys it. The check uses
        // ==, so the engine's Object equality decides rather than a plain reference test.
        GameObject oldPreview = Obj(P + "RoleObj/Skin/Character");
        Run("click " + C + "Gift/#0", "frames 1");
        // Skin 7 belongs to model 2. Both the shop preview and the main player's body get
        // Material/Skin7.
        Assert.Equal(7, Info.CurSkin);
        Assert.Equal(2, Info.CurModelID);
        Assert.True(oldPreview == null);
        Assert.Equal("Material/Skin7", Obj(P + "RoleObj/Skin/Character/Character/Body").GetComponent<SkinnedMeshRenderer>().material.name);
        Assert.Equal("Material/Skin7", PlayerManage.Instance.MainPlayer.transform.Find("Character/Character/Body").GetComponent<SkinnedMeshRenderer>().material.name);
        // Forsale #0 is skin 4, which is not owned. The preview shows Material/Skin4, but CurSkin
        // stays 7 and the hint reads Buy to unlock.
        Run("click " + C + "Forsale/#0", "frames 1");
        Assert.Equal(7, Info.CurSkin);
        Assert.Equal("Material/Skin4", Obj(P + "RoleObj/Skin/Character/Character/Body").GetComponent<SkinnedMeshRenderer>().material.name);
        Assert.Equal("Buy to unlock", TextOf(P + "UnlockDesc/desc"));
    }

    [Fact]
    public void RandomAndUnequipButtons()
    {
        Info.ApparelList.Add(16);
        Info.CurApparel = 16;
        OpenShop();
        // On the skin tab this button turns random skin on. On the apparel tab the same button
        // unequips: CurApparel goes back to -1 and the empty Hanger shows.
        Run("click " + C + "Random/randomOrUnequipBtn");
        Assert.True(Info.isRandomSkin);
        Assert.True(Active(P + "RoleObj/Skin/Random"));
        Assert.True(Active(C + "Random/randomOrUnequipBtn/Select"));
        Run("click " + P + "ApparelButton");
        Assert.Equal("UI/Ui_store_Unequip", ImageOf(C + "Random/randomOrUnequipBtn/Image").sprite.name);
        Assert.False(Active(P + "RoleObj/Skin/Hanger"));
        Run("click " + C + "Random/randomOrUnequipBtn");
        Assert.Equal(-1, Info.CurApparel);
        Assert.True(Active(P + "RoleObj/Skin/Hanger"));
        Assert.Equal("Unequip Apparel", TextOf(P + "UnlockDesc/desc"));
    }

    [Fact]
    public void WatchingAdsDownToTheGrant()
    {
        OpenShop();
        // A press before the tile is chosen counts nothing. After Gift #0 is chosen, each press
        // counts one ad, and the third grants skin 7, hides the button and removes its time unlock
        // entry.
        Run("click " + C + "Gift/#0/WatchAds");
        Assert.Equal("3 Ads Left", TextOf(C + "Gift/#0/WatchAds/Text"));
        Run("click " + C + "Gift/#0", "click " + C + "Gift/#0/WatchAds");
        Assert.Equal("2 Ads Left", TextOf(C + "Gift/#0/WatchAds/Text"));
        Run("click " + C + "Gift/#0/WatchAds", "click " + C + "Gift/#0/WatchAds");
        Assert.Contains(7, Info.SkinList);
        Assert.False(Active(C + "Gift/#0/WatchAds"));
        Assert.True(Active(C + "Gift/#0/New"));
        Assert.False(Info.IsHaveTimeUnlockEffect(7));
    }

    [Fact]
    public void PurchaseIsAnsweredUnpaid()
    {
        OpenShop();
        // The log line carries the product id, a 0 and the result unpaid. Skin 4 stays locked and
        // its ForSale button stays shown.
        Run("click " + C + "Forsale/#0/ForSale", "frames 2");
        Assert.Contains("pay apparel1_0099 (0): unpaid", Log.ToString());
        Assert.DoesNotContain(4, Info.SkinList);
        Assert.True(Active(C + "Forsale/#0/ForSale"));
    }

    [Fact]
    public void CloseShowsTheStartScreenAndTheSkinButtonReopens()
    {
        Info.SkinList.Add(7);
        OpenShop();
        // After equipping skin 7 and closing, the shop is gone and the start screen's
        // SkinStart(Clone) preview wears Material/Skin7. Reopening shows Gift #0 as selected.
        Run("click " + C + "Gift/#0", "click " + P + "CloseButton", "frames 1");
        Assert.Null(GameObject.Find("UIRoot/Canvas/UI_Store(Clone)"));
        Assert.True(Active(S));
        Assert.Equal("Material/Skin7", Obj("SkinStart(Clone)/Character/Character/Body").GetComponent<SkinnedMeshRenderer>().material.name);
        Run("click " + S + "SkinButton");
        Assert.True(Active(C + "Gift/#0/Select"));
    }

    [Fact]
    public void RefreshPanelGrantsWhatWasGivenWhileOpen()
    {
        OpenShop();
        // A gift added to UnLockGiftList while the shop is open is granted by RefreshPanel: skin 2
        // joins SkinList and Ads #0 shows New.
        Info.UnLockGiftList.Add(2);
        ShopPanel.Instance.RefreshPanel();
        Assert.Contains(2, Info.SkinList);
        Assert.True(Active(C + "Ads/#0/New"));
    }
}
