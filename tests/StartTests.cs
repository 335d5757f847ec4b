/*
 * Starts the Splash scene through the test player and checks what the startup flow shows. The
 * cases are a first run that downloads the packs, an offline start with no data file, an offline
 * start that has a data file, and the back key on the main menu. Assertions read text screen dumps
 * and the pack list held by Services.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    /// <summary>
    /// Collects up to 90 screen dumps and stops early once the collected text holds the target.
    /// Returning every dump lets callers assert on passing states, such as loading text, that are
    /// gone by the end.
    /// </summary>
    static string ScreensUntil(string text)
    {
        string screens = "";
        for (int frame = 0; frame < 90 && !screens.Contains(text); frame++) screens += Do("screen");
        return screens;
    }

    [Fact]
    public void FirstRunDownloadsThePacksAndOpensTheMenu()
    {
        string output = Checked(Player.Begin("Splash"));
        // Counts lines equal to the toast exactly, so one grant or three grants both fail.
        Assert.Equal(2, output.Split('\n').Count(line => line == "toast: Message: Permission Granted"));
        Do("wait 0.5");
        Assert.True(Player.Find("LoadingImage").transform.localRotation.eulerAngles.z < 0);
        string screens = ScreensUntil("MainMenuUI");
        Assert.Contains("LoadingText \"Downloading packs. Please wait...\"", screens);
        Assert.Contains("LoadingBar fill=0.8", screens);
        Assert.Contains("PlayButton [button]", screens);
        // A first run ends with ten packs in memory and a data file on disk.
        Assert.Equal(10, Services.GetInstance().GetDataFileSevices().GetPheasePacks().Count);
        Assert.True(Services.GetInstance().GetDataFileSevices().IsFileExist());
    }

    [Fact]
    public void OfflineWithoutDataFileShowsThePopupAndRetryGoesOnOnline()
    {
        Do("offline");
        Checked(Player.Begin("Splash"));
        string screen = Do("wait 2", "screen");
        Assert.Contains("NoInternetPopup", screen);
        Assert.DoesNotContain("MainMenuUI", screen);
        Do("online", "click RetryButton");
        Assert.Contains("MainMenuUI", ScreensUntil("MainMenuUI"));
        Assert.Equal(10, Services.GetInstance().GetDataFileSevices().GetPheasePacks().Count);
    }

    [Fact]
    public void OfflineWithDataFileLoadsThePacksFromIt()
    {
        // The launch before going offline writes the data file that the second start reads.
        Launch();
        NewEngine();
        Do("offline");
        Checked(Player.Begin("Splash"));
        string screens = ScreensUntil("MainMenuUI");
        Assert.Contains("LoadingText \"Loading...\"", screens);
        // The download fails, yet the menu still opens with the packs taken from the file.
        Assert.Contains("packs download failed", screens);
        Assert.Contains("MainMenuUI", screens);
        Assert.Equal("Party Starters", Services.GetInstance().GetDataFileSevices().GetPheasePacks()[0].phrasePackName);
    }

    [Fact]
    public void BackKeyOnTheMenuAsksToQuit()
    {
        Launch();
        Assert.Contains("YesButton", Do("back", "screen"));
        string screen = Do("click NoButton", "screen");
        Assert.DoesNotContain("QuitAppPopupUI", screen);
        Assert.Contains("MainMenuUI", screen);
        // Back after No must open the quit popup again before Yes quits.
        Do("back", "click YesButton");
        Assert.True(Player.HasQuit);
    }
}
