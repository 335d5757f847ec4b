/*
 * Plays the pack selection screen through the player: tapping packs, ticking packs in mix mode,
 * paging the grid by buttons and drags, and the purchase popup for locked packs. Pack reads the
 * pack record from the data services, and PackButton takes the object above a pack's name text.
 * This lets the asserts check lock flags and sprite objects that the screen listing does not show.
 * UnityPurchasing.answerPaidForTests decides, per test, whether a purchase comes back paid or
 * declined.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class PackSelectionTests : GameTest
{
    /// <summary>
    /// Player.Find matches the object whose text is the pack name, so its parent is the pack button
    /// that holds LockSprite, UnlockSprite and the selection panels.
    /// </summary>
    static Transform PackButton(string packName) => Player.Find(packName).transform.parent;

    static PhrasePack Pack(string packName) =>
        Services.GetInstance().GetDataFileSevices().GetPheasePacks().Find(pack => pack.phrasePackName == packName);

    [Fact]
    public void TappingAPackOpensTheTeamSelectionHeadedByItsName()
    {
        string output = Menu("PlayButton") + Do("click Coming Soon");
        // The panel is hidden and shown again, and the single NameText line that follows shows
        // that re-enabling does not list the packs twice.
        EnableAgain("PackSelectionUI");
        Assert.Equal(1, Lines(Do("screen"), "NameText \"Party Starters\""));
        Assert.Contains("toast: Sorry: This pack appears to be empty", output);
        string screen = Do("click Party Starters", "screen");
        Assert.Contains("HeadingText \"Party Starters\"", screen);
        Assert.DoesNotContain("PackSelectionUI", screen);
    }

    [Fact]
    public void MixTicksPacksAndPlaysTwoOrMoreTogether()
    {
        Menu("PlayButton");
        string screen = Do("click MixPhrasePackButton", "screen");
        Assert.Contains("HeadingText \"Mix Phrase Packs\"", screen);
        Assert.Contains("NextButton [button]", screen);
        // In mix mode a tap ticks a pack and a second tap unticks it, counted by Check lines.
        Assert.Equal(1, Lines(Do("click Party Starters", "screen"), "Check"));
        Assert.Equal(0, Lines(Do("click Party Starters", "screen"), "Check"));
        // After a third tap one pack is ticked, and Next still refuses, since mixing needs at
        // least two packs.
        Assert.Contains("toast: Message: Please select packs to mix", Do("click Party Starters", "click NextButton"));
        Assert.Contains("toast: Message: pack is empty", Do("click Coming Soon"));
        Assert.Contains("HeadingText \"Party Starters & Movie Night\"", Do("click Movie Night", "click NextButton", "screen"));
        Assert.Equal(9, Services.GetInstance().appManger.GetPalyPack().phraseList.Count);
    }

    [Fact]
    public void BackLeavesMixModeThenReturnsToTheMenu()
    {
        Menu("PlayButton");
        string screen = Do("click MixPhrasePackButton", "click BackButton", "screen");
        Assert.Contains("HeadingText \"Select Pack\"", screen);
        Assert.Contains("MixPhrasePackButton", screen);
        Assert.DoesNotContain("NextButton", screen);
        Assert.Equal(0, Lines(screen, "BlueSelectionPanel"));
        // Outside mix mode, paging right and waiting half a second still shows no blue selection
        // panel.
        Assert.Equal(0, Lines(Do("click RightButton", "wait 0.5", "screen"), "BlueSelectionPanel"));
        Assert.Contains("MainMenuUI", Do("click BackButton", "screen"));
    }

    [Fact]
    public void PagingMovesOneStepAtATimeAndLeftUndoesRight()
    {
        Menu("PlayButton");
        RectTransform grid = (RectTransform)Player.Find("PackGrid").transform;
        // Two right clicks before the wait end at -320; the drag of -300 then moves the grid to
        // -640, not by the drag's own length.
        Do("click RightButton", "click RightButton", "wait 0.5");
        Assert.Equal(-320, grid.anchoredPosition.x);
        Do("drag PackScrollView -300", "wait 0.5");
        Assert.Equal(-640, grid.anchoredPosition.x);
        Do("click RightButton", "wait 0.5");
        // At -640 a further right click leaves the grid where it is.
        Assert.Equal(-640, grid.anchoredPosition.x);
        Do("drag PackScrollView 300", "wait 0.5");
        Assert.Equal(1260, grid.anchoredPosition.x);
        Do("click RightButton", "wait 0.5");
        Assert.Equal(-640, grid.anchoredPosition.x);
    }

    [Fact]
    public void ALockedPackOpensThePurchasePopupAndTheUnpaidStoreKeepsItLocked()
    {
        Menu("PlayButton");
        string screen = Do("click Sports Mania", "screen");
        Assert.Contains("DetailText \"Contains 3 phrases\"", screen);
        Assert.Contains("BuyText \"Purchase ($0.99)\"", screen);
        // With answerPaidForTests false the purchase is declined, the popup closes, and the pack
        // stays locked both in its data and on its button.
        Assert.Contains("toast: Sorry: Purchase failed: PaymentDeclined", Do("click BuyButton"));
        Assert.DoesNotContain("InappPopupUI", Do("screen"));
        Assert.True(Pack("Sports Mania").isPhrasePackLocked);
        Assert.True(PackButton("Sports Mania").Find("LockSprite").gameObject.activeSelf);
        // Cancel closes the popup without buying.
        Assert.DoesNotContain("InappPopupUI", Do("click Sports Mania", "click CancelButton", "screen"));
    }

    [Fact]
    public void APaidAnswerInMixModeUnlocksThePackAndRedrawsItsButton()
    {
        Menu("PlayButton");
        // This is set after the menu is reached and before BuyButton, so this purchase is answered
        // as paid.
        UnityPurchasing.answerPaidForTests = true;
        Do("click MixPhrasePackButton", "click Music Legends", "click BuyButton");
        Transform button = PackButton("Music Legends");
        Assert.False(Pack("Music Legends").isPhrasePackLocked);
        Assert.False(button.Find("LockSprite").gameObject.activeSelf);
        Assert.True(button.Find("UnlockSprite").gameObject.activeSelf);
        // After unlocking in mix mode, the button shows the blue selection panel instead of the
        // red one, so the next tap can tick it.
        Assert.False(button.Find("RedSelectionPanel").gameObject.activeSelf);
        Assert.True(button.Find("BlueSelectionPanel").gameObject.activeSelf);
        Do("click Music Legends");
        Assert.True(button.Find("BlueSelectionPanel/Check").gameObject.activeSelf);
    }

    [Fact]
    public void ALockedPackNeedsTheInternetAndAStoreProduct()
    {
        Menu("PlayButton");
        // A pack with no store product answers Not available; offline, a locked pack asks for the
        // internet before any popup opens.
        Assert.Contains("toast: Message: Not available", Do("click Brain Busters"));
        Assert.Contains("toast: Message: Please connect to internet", Do("offline", "click Sports Mania"));
        Assert.Contains("InappPopupUI", Do("online", "click MixPhrasePackButton", "click Sports Mania", "screen"));
    }
}
