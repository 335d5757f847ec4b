/*
 * Drives the menu Play flow through the pack, team count and round time panels. Each choice is
 * then checked in the app manager's state. The tests also cover renaming a team by keyboard and
 * stepping back one panel at a time with BackButton.
 */
using System.Linq;
using Xunit;

public class TeamTests : GameTest
{
    /// <summary>
    /// Reads the live app manager each time, so asserts see the state left by the clicks.
    /// </summary>
    static AppManager App => Services.GetInstance().appManger;

    [Fact]
    public void TeamsAndRoundTimeReachTheGame()
    {
        Menu("PlayButton");
        // Choosing three teams makes the last team card TEAM 3 Blue, with no fourth card.
        string screen = Do("click Party Starters", "click ThreeTeamsButton", "click ThirtySecButton", "screen");
        Assert.Contains("TeamText \"TEAM 3\"", screen);
        Assert.Contains("TeamNameText \"Blue\"", screen);
        Assert.DoesNotContain("TEAM 4", screen);
        Assert.Equal(30, App.getRoundTimeInSec());
        // The playing teams keep the order Orange, Green, Blue, and the first of them is announced
        // as up.
        Assert.Equal(new[] { "Orange", "Green", "Blue" }, App.GetPalyingTeams().Select(team => team.teamName));
        Assert.Contains("NameText \"Orange TEAM IS UP\"", Do("click NextButton", "screen"));
    }

    [Fact]
    public void ATeamIsRenamedThroughTheKeyboardAndAnEmptyEntryKeepsTheName()
    {
        Menu("PlayButton");
        string screen = Do("click Party Starters", "click TwoTeamsButton", "click SixtySecButton", "click ChangeNameButton#2", "keyboard Bob", "screen");
        Assert.Contains("TeamNameText \"Bob\"", screen);
        Assert.DoesNotContain("EditNameUI", screen);
        // Clicking ChangeNameButton#2 renames the team at index 1.
        Assert.Equal("Bob", App.GetPalyingTeams()[1].teamName);
        // An empty keyboard entry leaves the earlier name in place.
        Assert.Contains("TeamNameText \"Bob\"", Do("click ChangeNameButton#2", "keyboard", "screen"));
        Assert.Equal("Bob", App.GetPalyingTeams()[1].teamName);
        Assert.Equal(60, App.getRoundTimeInSec());
    }

    [Fact]
    public void BackFromEachPanelOpensThePanelBefore()
    {
        Menu("PlayButton");
        // Opening the name editor for the fourth team leaves four panels to unwind with Back.
        Do("click Party Starters", "click FourTeamsButton", "click SixtySecButton", "click ChangeNameButton#4");
        string screen = Do("click BackButton", "screen");
        Assert.Contains("TeamAssignmentUI", screen);
        Assert.DoesNotContain("EditNameUI", screen);
        Assert.Contains("SixtySecButton", Do("click BackButton", "screen"));
        Assert.Contains("FourTeamsButton", Do("click BackButton", "screen"));
        Assert.Contains("PackSelectionUI", Do("click BackButton", "screen"));
    }
}
