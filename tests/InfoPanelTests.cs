/*
 * Checks the How to Play, About and Login panels reached from the menu. It tests which rules text
 * each tab shows and which tab image is on, and the pages the link buttons open, read from the
 * printed open url lines. It also tests that signing in updates the user and that skip returns to
 * the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InfoPanelTests : GameTest
{
    /// <summary>
    /// A tab counts as highlighted when its Image component is enabled; the asserts expect exactly
    /// one of the two tabs to be on at a time.
    /// </summary>
    static bool Highlighted(string tab) => Player.Find(tab).GetComponent<Image>().enabled;

    [Fact]
    public void HowToPlayTabsSwitchTheTextAndItsPagesOpen()
    {
        string screen = Menu("HowToPlayButton") + Do("screen");
        Assert.Contains("TraditionalText \"Traditional rules\"", screen);
        // Inactive objects are left out of the screen listing, so DoesNotContain shows that the
        // other rules text is hidden.
        Assert.DoesNotContain("AlternateText", screen);
        screen = Do("click AlternateButton", "screen");
        Assert.Contains("AlternateText \"Alternate rules\"", screen);
        Assert.DoesNotContain("TraditionalText", screen);
        Assert.True(Highlighted("AlternateButton") && !Highlighted("TraditionalButton"));
        Assert.Contains("TraditionalText", Do("click TraditionalButton", "screen"));
        Assert.True(Highlighted("TraditionalButton") && !Highlighted("AlternateButton"));
        Assert.Contains("open url: https://partygame.example/rules-2/", Do("click CleaningInstructionsButton"));
        Assert.Contains("open url: https://partygame.example/shop/", Do("click PurchseButton"));
        Assert.Contains("MainMenuUI", Do("click BackButton", "screen"));
    }

    [Fact]
    public void AboutOpensItsPagesAndBackReturns()
    {
        Menu("AboutButton");
        string output = Do("click PurchaseButton", "click SublmitFeedbackButton", "click EULAButton", "click CACIconButton");
        foreach (string page in new[] { "shop/", "feedback/", "eula/", "" })
            Assert.Contains("open url: https://partygame.example/" + page + "\n", output);
        Assert.Contains("MainMenuUI", Do("click BackButton", "screen"));
    }

    [Fact]
    public void FacebookAndTwitterSignInAndSkipReturns()
    {
        Menu("LoginButton");
        Assert.Contains("toast: Message: Fb login is successful", Do("click FacebookLoginButton"));
        Assert.True(Services.GetInstance().GetUserServices().GetUser().isLoginToFb);
        Assert.Contains("toast: Message: Twitter login is successful: player", Do("click TwitterLoginButton"));
        Assert.Contains("MainMenuUI", Do("click SkipButton", "screen"));
    }
}
