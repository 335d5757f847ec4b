/*
 * Shows the current team's name, this round's score, total score and team icon whenever the
 * post-turn screen is enabled. The okay button advances GamePlay to the next turn and swaps to the
 * pre-turn screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class PostTurnUI : MonoBehaviour
{

    public GameObject GameUI;
    public GameObject PreTurnUI;

    public Text nameText;
    public Text scoreText;
    public Text totalScore;

    public Image icon;
    GamePlay gamePlay;
    GamePlayUI gamePlayUI;

    // Use this for initialization

    void OnEnable()
    {
        // Components are fetched from the parent on every enable, before the labels are filled.
        gamePlay = transform.parent.GetComponent<GamePlay>();
        gamePlayUI = transform.parent.GetComponent<GamePlayUI>();
        SetUIOnEnable();
    }

    void Start()
    {

    }

    void SetUIOnEnable()
    {
        string teamColor = gamePlay.GetCurrentTeam().teamColor.ToString();
        string teamName = gamePlay.GetCurrentTeam().teamName;

        nameText.text = "Team " + teamName;
        scoreText.text = " Score in this round: " + gamePlay.GetCurrentTeam().currentTurnScore.ToString();
        totalScore.text = "Total Score: " + gamePlay.GetCurrentTeam().totalScore.ToString();
        icon.sprite = Services.GetInstance().appManger.loadSprite("Sprites/Team_" + teamColor);

    }

    void OkayButtonIsPressed()
    {
        // The turn changes before PreTurnUI is activated, because its OnEnable reads the current
        // team and round at that moment.
        gamePlay.ChangeTurn();
        GameUI.SetActive(false);
        PreTurnUI.SetActive(true);
        // This object hides itself last, after the next screen is already active.
        gameObject.SetActive(false);
    }

    public void OkayButtonCall()
    {
        OkayButtonIsPressed();
    }

}
