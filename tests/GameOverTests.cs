/*
 * Drives the game-over and phrase-rating screens through the GameTest helpers. Each test starts a
 * game, sets team scores through the shared Services instance, and sends UI commands with Do. It
 * then checks the screen dump Do returns, the winner marks read from PlayerPanel, or what FB and
 * PhraseServer recorded. GameOverWith is the common entry point, and Marks only works after it has
 * opened the game-over screen.
 */
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using Xunit;

public class GameOverTests : GameTest
{
    /// <summary>
    /// Indexed by the number of scores, so only two to four scores map to a named button; indices 0
    /// and 1 hold empty strings.
    /// </summary>
    static readonly string[] teamsButtons = { "", "", "TwoTeamsButton", "ThreeTeamsButton", "FourTeamsButton" };

    static string GameOverWith(params int[] scores)
    {
        StartGame(teamsButtons[scores.Length]);
        // Scores are written after StartGame so they replace the new game's totals before the
        // clicks lead to the returned screen.
        for (int i = 0; i < scores.Length; i++) Services.GetInstance().appManger.GetPalyingTeams()[i].totalScore = scores[i];
        return Do("click CancelButton", "click YesButton", "screen");
    }

    [Theory]
    [InlineData(new[] { 3, 7, 2 }, new[] { "", "WINNER!", "" })]
    [InlineData(new[] { 0, 0 }, new[] { "DRAW!", "DRAW!" })]
    [InlineData(new[] { 5, 5, 8, 8 }, new[] { "", "", "DRAW!", "DRAW!" })]
    public void TheTopTeamWinsAndTeamsTiedAtTheTopDraw(int[] scores, string[] marks)
    {
        string screen = GameOverWith(scores);
        Assert.Contains("TeamNameText \"Green\"", screen);
        // For {3, 7, 2} this expects a ScoreText line showing 7.
        Assert.Contains("ScoreText \"" + scores[1] + "\"", screen);
        // For {5, 5, 8, 8}, only the two teams on 8 get DRAW!, and the teams on 5 get empty marks.
        Assert.Equal(marks, Marks(scores.Length));
    }

    static string[] Marks(int count)
    {
        Transform panel = Player.Find("PlayerPanel").transform;
        // An inactive WinnerText reads as an empty string, so the array always has count entries.
        return Enumerable.Range(0, count).Select(i => panel.GetChild(i).Find("WinnerText"))
            .Select(mark => mark.gameObject.activeSelf ? mark.GetComponent<UnityEngine.UI.Text>().text : "").ToArray();
    }

    [Fact]
    public void EnabledAgainForFewerTeamsItMarksOnlyTheNewTopTeams()
    {
        GameOverWith(3, 2, 7);
        var teams = Services.GetInstance().appManger.GetPalyingTeams();
        teams.RemoveAt(2);
        // With the third team gone and both others on 4, re-enabling the screen must redraw a draw
        // and hide the third panel child.
        teams[0].totalScore = teams[1].totalScore = 4;
        EnableAgain("GameOverUI");
        Assert.Equal(new[] { "DRAW!", "DRAW!", "" }, Marks(3));
        Assert.False(Player.Find("PlayerPanel").transform.GetChild(2).gameObject.activeSelf);
    }

    [Fact]
    public void HomeOrTheBackKeyOpensTheMenuAndTheSharesGoOut()
    {
        GameOverWith(1, 2);
        Assert.Contains("open url: https://twitter.com/intent/tweet?text=", Do("click ShareOnTwiiterButton"));
        Assert.Contains("toast: Message: Screenshot is shared on Facebook", Do("click ShareOnFacebookButton", "wait 0.1"));
        byte[] png = (byte[])FB.photos.Single().fields["image"];
        Assert.Equal(new byte[] { 137, 80, 78, 71, 0, 0, 4, 56 }, png.Take(4).Concat(png.Skip(16).Take(4)));
        Assert.Contains("MainMenuUI", Do("click HomeButton", "screen"));
        GameOverWith(1, 2);
        Assert.Contains("MainMenuUI", Do("back", "screen"));
    }

    [Fact]
    public void TheUsedPhrasesAreRatedAndTheRatingsReachTheServer()
    {
        StartGame();
        Do("click PlayButton", "click NextButton", "click NextButton", "click NextButton", "click CancelButton", "click YesButton");
        var used = Services.GetInstance().appManger.GetUsedPhrases().ToList();
        Do("click RatePhraseButton");
        EnableAgain("RatePhrasesUI");
        string screen = Do("screen");
        foreach (Phrase phrase in used) Assert.Equal(1, Lines(screen, "PhraseText \"" + phrase.phraseText + "\""));
        Assert.DoesNotContain("RatePhrasesUI", Do("click BackButton", "screen"));
        // For example, Star3#1 gives the first phrase 3, and Star1#2 replaces Star5#2 as the
        // second phrase's rating.
        screen = Do("click RatePhraseButton", "click Star3#1", "click Star5#2", "click Star1#2", "screen");
        Assert.Equal(4, Lines(screen, "Star1 image=FullStar [button]") + Lines(screen, "Star2 image=FullStar [button]") + Lines(screen, "Star3 image=FullStar [button]"));
        screen = Do("click SubmitButton", "screen");
        Assert.Contains("RatePhraseButton [button, off]", screen);
        Assert.DoesNotContain("RatePhrasesUI", screen);
        // The third phrase is never starred, so it is sent with rating 0, in the order of the used
        // phrases.
        Assert.Equal("[{\"id\":" + used[0].phraseID + ",\"rating\":3},{\"id\":" + used[1].phraseID + ",\"rating\":1},{\"id\":" + used[2].phraseID + ",\"rating\":0}]",
            PhraseServer.ratings.Single());
    }
}
