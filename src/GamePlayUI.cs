/*
 * On start, keeps the screen awake during play, stops the background music and finds GamePlay on
 * this object, GameUI on gameUIObj and UIManager on the parent. Cancel pauses the game before
 * opening the quit popup.
 */
using UnityEngine;

public class GamePlayUI : MonoBehaviour
{
    public GameObject gameUIObj;

    public GameObject preTurnScreen;

    GamePlay gamePlay;

    GameUI gameUI;

    UIManager uiManager;

    // Start is called before the first frame update
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        SoundManager.GetInstance().StopBackGroungMusic();
        gamePlay = GetComponent<GamePlay>();
        gameUI = gameUIObj.GetComponent<GameUI>();
        uiManager = transform.parent.GetComponent<UIManager>();
    }

    public void CancelButtonCall()
    {
        SoundManager.GetInstance().PlayButtonSound();
        gamePlay.PauseGame();
        uiManager.ActivePanelByNameOnPreviousPanel("QuitGamePopupUI");
    }

    /// <summary>
    /// Shows the pre-turn screen and hides the game UI, so only one of the two is visible.
    /// </summary>
    public void ShowPreTurnUI()
    {
        preTurnScreen.gameObject.SetActive(true);
        gameUIObj.gameObject.SetActive(false);
    }



}
