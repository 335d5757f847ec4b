using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows each playing team's name and score and marks the winner or a draw.
/// </summary>
public class GameOverUI : MonoBehaviour
{
    public Transform playerPanel;

    public Button ratePhraseButton;

    List<Team> teams = new List<Team>();

    UIManager uiManager;

    int winnerTeamIndex;
    List<int> gameDrawPlayerIndex = new List<int>();

    private void OnEnable()
    {
        SetPanelOnEnable();
    }

    // Start is called before the first frame update
    void Start()
    {
        uiManager = transform.parent.GetComponent<UIManager>();

    }

    /// <summary>
    /// Team i is shown in child i of playerPanel, so the panel needs at least as many children as
    /// there are teams. Each enable starts afresh: no leader, no draw and every slot and mark hidden.
    /// </summary>
    void SetPanelOnEnable()
    {
        teams = Services.GetInstance().appManger.GetPalyingTeams();
        winnerTeamIndex = 0;
        gameDrawPlayerIndex.Clear();
        foreach (Transform _player in playerPanel)
        {
            _player.gameObject.SetActive(false);
            _player.Find("WinnerText").gameObject.SetActive(false);
        }

        for (int i =0; i< teams.Count;i++)
        {
            SetPlayer(teams[i], playerPanel.GetChild(i));

            Debug.Log("winnerTeamIndex = " + winnerTeamIndex);
            Debug.Log("teams[" + i + "].totalScore = " + teams[i].totalScore);

            // Keeps the first team with the highest score so far. A later team with an equal score
            // does not take over; instead it is recorded in the draw list together with the
            // current leader. A new leader starts the draw list afresh.
            if (teams[winnerTeamIndex].totalScore < teams[i].totalScore)
            {
                winnerTeamIndex = i;
                gameDrawPlayerIndex.Clear();
                Debug.Log("winnerTeamIndex = " + i);


            }else if(teams[winnerTeamIndex].totalScore == teams[i].totalScore)
            {
                if(i > 0)
                {
                    if (!gameDrawPlayerIndex.Contains(winnerTeamIndex))
                    {
                        gameDrawPlayerIndex.Add(winnerTeamIndex);
                    }
                    gameDrawPlayerIndex.Add(i);
                }

            }
        }
        SetWinner();
    }

    void SetPlayer(Team _team, Transform _player)
    {
        _player.gameObject.SetActive(true);
        _player.Find("TeamNameText").GetComponent<Text>().text = _team.teamName;
        _player.Find("ScoreText").GetComponent<Text>().text = _team.totalScore.ToString();


    }

    void SetWinner()
    {
        // A top score of zero or less shows no winner.
        if (teams[winnerTeamIndex].totalScore > 0)
        {
            playerPanel.GetChild(winnerTeamIndex).Find("WinnerText").gameObject.SetActive(true);
            playerPanel.GetChild(winnerTeamIndex).Find("WinnerText").GetComponent<Text>().text = "WINNER!";
        }

        if (gameDrawPlayerIndex.Count > 0)
        {
            Debug.Log("gameDrawPlayerIndex.Count = " + gameDrawPlayerIndex.Count);

                // Example: with scores 5, 5, 8 the list held 0 and 1 until team 2 led and emptied
                // it, so no draw is shown and only team 2 is the winner. With scores 5, 5, 8, 8 the
                // list holds 2 and 3, and both show DRAW!, replacing WINNER!.
                if (teams[winnerTeamIndex].totalScore <= teams[gameDrawPlayerIndex[0]].totalScore)
                {
                    foreach (int _winnerIndex in gameDrawPlayerIndex)
                    {
                        playerPanel.GetChild(_winnerIndex).Find("WinnerText").gameObject.SetActive(true);
                        playerPanel.GetChild(_winnerIndex).Find("WinnerText").GetComponent<Text>().text = "DRAW!";
                    }
                }
        }
    }

    public void ShareOnFacebook()
    {
        Services.GetInstance().GetSocialMediaServices().UploadScreenshotOnFB();

    }

    public void ShareOnTwitter()
    {
        Application.OpenURL("https://twitter.com/intent/tweet?text=Just+finished+a+hilarious+round+of+Watch+Ya%27+Mouth%21+Try+it+for+yourself%3A+https%3A%2F%2Fplay.google.com%2Fstore%2Fapps%2Fdetails%3Fid%3Dcom.wymgame.android&url=");
        Debug.Log("share on twitter");
    }

    public void HomeButtonIsPreaased()
    {
        uiManager.ActiveHomeUI();

    }

    public void RatePhraseIsPreaased()
    {
        uiManager.ActivePanelByNameOnPreviousPanel("RatePhrasesUI");

    }

    public void DisactiveRatePhraseButton()
    {
        ratePhraseButton.interactable = false;
    }

}
