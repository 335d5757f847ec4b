using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rules of one game: the teams take turns over the rounds, guessing the playing pack's
/// phrases in random order.
/// </summary>
public class GamePlay : MonoBehaviour
{
    public int totalRounds = 5;

    private List<Team> teams;
    private List<Phrase> phrases;
    private int currentTeamIndex = 0;
    private int currentPhraseIndex = 0;
    private int currentRound = 1;

    /// <summary>
    /// Runs before the child screens' OnEnable, which read the current team and phrase.
    /// </summary>
    void Awake()
    {
        teams = Services.GetInstance().appManger.GetPalyingTeams();
        foreach (Team team in teams)
        {
            team.totalScore = 0;
            team.currentTurnScore = 0;
        }

        phrases = new List<Phrase>(Services.GetInstance().appManger.GetPalyPack().phraseList);
        for (int index = phrases.Count - 1; index > 0; index--)
        {
            int other = Random.Range(0, index + 1);
            Phrase temp = phrases[index];
            phrases[index] = phrases[other];
            phrases[other] = temp;
        }

        Services.GetInstance().appManger.GetUsedPhrases().Clear();
    }

    public Team GetCurrentTeam()
    {
        return teams[currentTeamIndex];
    }

    public Phrase GetCurrentPhrase()
    {
        return phrases[currentPhraseIndex];
    }

    public int GetCurrentRound()
    {
        return currentRound;
    }

    public int GetTotalRounds()
    {
        return totalRounds;
    }

    /// <summary>
    /// A guessed phrase scores its points for the current team. Either way the phrase is used and
    /// the next one comes; after the last, the order starts again.
    /// </summary>
    public void PhraseGuessStatus(bool _isGuessed)
    {
        Phrase phrase = GetCurrentPhrase();
        if (_isGuessed)
        {
            GetCurrentTeam().currentTurnScore += phrase.phrasePoints;
            GetCurrentTeam().totalScore += phrase.phrasePoints;
        }

        List<Phrase> usedPhrases = Services.GetInstance().appManger.GetUsedPhrases();
        if (!usedPhrases.Contains(phrase))
        {
            usedPhrases.Add(phrase);
        }
        currentPhraseIndex = (currentPhraseIndex + 1) % phrases.Count;
    }

    /// <summary>
    /// The next team's turn; after the last team the round goes up, and after the last round the
    /// game is over.
    /// </summary>
    public void ChangeTurn()
    {
        currentTeamIndex++;
        if (currentTeamIndex >= teams.Count)
        {
            currentTeamIndex = 0;
            currentRound++;
        }

        if (currentRound > totalRounds)
        {
            SoundManager.GetInstance().StartBackGroungMusic();
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            transform.parent.GetComponent<UIManager>().ActiveGameOveUI();
            return;
        }

        GetCurrentTeam().currentTurnScore = 0;
    }

    public void PauseGame()
    {
        GetComponent<GamePlayUI>().gameUIObj.GetComponent<GameUI>().PauseGame();
    }

    public void ResumeGame()
    {
        GetComponent<GamePlayUI>().gameUIObj.GetComponent<GameUI>().ResumeGame();
    }
}
