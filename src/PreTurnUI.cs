/*
 * Introduces the team whose turn is next. On each enable it reads the current team, the round
 * number and the total round count from the parent's GamePlay, and fills the labels and colour
 * sprites. The play button then activates the game screen and hides this one.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreTurnUI : MonoBehaviour
{
    public GameObject gameUIObj;

    public Image BG;
    public Image icon;

    public Text nameText;
    public Text roundText;

    GamePlayUI gamePlayUI;
    GamePlay gamePlay;

    // Use this for initialization
    void OnEnable()
    {
        gamePlayUI = transform.parent.GetComponent<GamePlayUI>();
        gamePlay = transform.parent.GetComponent<GamePlay>();
        SetUIOnEnable();
    }

    void Start()
    {

    }

    void SetUIOnEnable()
    {
        string teamColor = gamePlay.GetCurrentTeam().teamColor.ToString();
        string curretnRound = gamePlay.GetCurrentRound().ToString();
        string totalRounds = gamePlay.GetTotalRounds().ToString();
        string teamName = gamePlay.GetCurrentTeam().teamName;


        nameText.text = teamName + " TEAM IS UP";
        roundText.text = "ROUND " + curretnRound + " of " + totalRounds;
        // The sprites are chosen by team colour, so a colour named Red loads
        // Sprites/Selection-UP_Red for the background and Sprites/Team_Red for the icon.
        BG.sprite = Services.GetInstance().appManger.loadSprite("Sprites/Selection-UP_" + teamColor);
        icon.sprite = Services.GetInstance().appManger.loadSprite("Sprites/Team_" + teamColor);

    }

    public void PlayButtonCall()
    {
        SoundManager.GetInstance().PlayButtonSound();
        // The game screen is enabled first, so its OnEnable starts the turn timer before this
        // screen is hidden.
        gameUIObj.SetActive(true);
        gameObject.SetActive(false);
    }
}
