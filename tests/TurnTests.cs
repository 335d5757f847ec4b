/*
 * Plays games through GamePlayUI and compares each shown phrase with the GamePlay component's
 * current Phrase. It checks the turn timer, the warning beep, scoring, turn and round rotation,
 * and the quit popup that holds the countdown. Shown checks optional labels against the phrase
 * fields.
 */
using UnityEngine;
using Xunit;

public class TurnTests : GameTest
{
    static GamePlay Game => Player.Find("GamePlayUI").GetComponent<GamePlay>();

    /// <summary>
    /// Asserts that the label is present exactly when shown is true, and when present that it holds
    /// the quoted text. For example, a phrase whose hint is null must have no HintText.
    /// </summary>
    static void Shown(bool shown, string screen, string name, string text)
    {
        Assert.Equal(shown, screen.Contains(name));
        if (shown) Assert.Contains(name + " \"" + text + "\"", screen);
    }

    [Fact]
    public void AWholeGameOfTwoTeams()
    {
        string screen = StartGame() + Do("screen");
        Assert.Contains("NameText \"Orange TEAM IS UP\"", screen);
        Assert.Contains("RoundText \"ROUND 1 of 5\"", screen);
        Do("click PlayButton");
        for (int i = 0; i < 6; i++)
        {
            Phrase phrase = Game.GetCurrentPhrase();
            screen = Do("screen");
            Assert.Contains("PhraseText \"" + phrase.phraseText + "\"", screen);
            Shown(phrase.phraseHint != null, screen, "HintText", "Hint : " + phrase.phraseHint);
            Shown(phrase.isBonusPhrase, screen, "BonusText", "Bonus! (" + phrase.phrasePoints + " Points)");
            Shown(phrase.creditName != null, screen, "NameAndLocationText", phrase.creditName + ", " + phrase.creditLocation);
            Shown(phrase.phraseExtraTitle != null, screen, "ExtraDetailText", phrase.phraseExtraDetail);
            Assert.Equal(phrase.isPassable, screen.Contains("PassButton"));
            // Bonus phrases are answered with Next even when they are passable.
            Do(phrase.isPassable && !phrase.isBonusPhrase ? "click PassButton" : "click NextButton");
        }
        // Six answers leave a turn score of 6 and six phrases marked used.
        Assert.Equal(6, Game.GetCurrentTeam().currentTurnScore);
        Assert.Equal(6, Services.GetInstance().appManger.GetUsedPhrases().Count);
        // The beep comes between 18 and 20 seconds of waiting. Ten more seconds end the turn and
        // show the team's summary.
        Assert.DoesNotContain("sound: Beep", Do("wait 18"));
        Assert.Contains("sound: Beep", Do("wait 2"));
        Assert.Contains("RedTimer alpha=", Do("screen"));
        screen = Do("wait 10", "screen");
        Assert.Contains("NameText \"Team Orange\"", screen);
        Assert.Contains("ScoreText \" Score in this round: 6\"", screen);
        Assert.Contains("TotalScore \"Total Score: 6\"", screen);
        Assert.Contains("NameText \"Green TEAM IS UP\"", Do("click OkayButton", "screen"));
        // Two teams over five rounds make ten turns, so turn 3 opens round 2. Waiting 31 seconds
        // lets each remaining turn time out.
        for (int turn = 2; turn <= 10; turn++)
        {
            if (turn == 3) Assert.Contains("RoundText \"ROUND 2 of 5\"", Do("screen"));
            Do("click PlayButton", "wait 31", "click OkayButton");
        }
        Assert.Contains("GameOverUI", Do("screen"));
    }

    [Fact]
    public void TheCancelButtonOrTheBackKeyHoldsTheCountdownInTheQuitPopup()
    {
        StartGame();
        Do("click PlayButton", "wait 1.5");
        string timer = TextOf("TimerText");
        string screen = Do("click CancelButton", "wait 2", "screen");
        Assert.Contains("QuitGamePopupUI", screen);
        // The quit popup screen holds two score lines reading 0.
        Assert.Equal(2, Lines(screen, "ScoreText \"0\""));
        // The timer text stays frozen while the popup is open, and it moves again after No.
        Assert.Equal(timer, TextOf("TimerText"));
        Do("click NoButton", "wait 2");
        Assert.NotEqual(timer, TextOf("TimerText"));
        timer = TextOf("TimerText");
        Assert.Contains("QuitGamePopupUI", Do("back", "wait 2", "screen"));
        Assert.Equal(timer, TextOf("TimerText"));
        // No closes the popup, back reopens it, and Yes ends the game.
        Assert.Contains("GameOverUI", Do("click NoButton", "back", "click YesButton", "screen"));
    }
}
