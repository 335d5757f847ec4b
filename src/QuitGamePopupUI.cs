using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Popup shown during a round to confirm quitting, listing each playing team's score.
/// </summary>
public class QuitGamePopupUI : MonoBehaviour 
{
    public Transform playerPanel;
    /// <summary>
    /// The UI manager.
    /// </summary>
    private UIManager uiManager;
    /// <summary>
    /// Found by name from the sibling GamePlayUI panel so that the No button can resume the paused
    /// round.
    /// </summary>
    private GamePlay gamePlay;

    void OnEnable()
    {
        SetPanelOnEnable ();
    }

    // Use this for initialization
    void Start ()
    {
        gamePlay = transform.parent.Find ("GamePlayUI").GetComponent<GamePlay> ();
        uiManager = transform.parent.GetComponent<UIManager>();
    }

    void SetPanelOnEnable()
    {
        List<Team> _playingTeams = Services.GetInstance ().appManger.GetPalyingTeams ();
        for (int i = 0; i < _playingTeams.Count; i++) 
        {
            // One child of playerPanel per team, so there must be at least as many children as
            // teams. Children beyond the team count keep their earlier active state.
            SetPlayer (_playingTeams [i], playerPanel.GetChild (i));
        }
    }

    void SetPlayer(Team _team, Transform _player)
    {
        _player.gameObject.SetActive (true);
        _player.Find ("ScoreText").GetComponent<Text> ().text = _team.totalScore.ToString ();
    }

    /// <summary>
    /// Sets the popup.
    /// </summary>
    public void SetPopup(){
    }

    //YES BUTTON IS PRESSED
    /// <summary>
    /// The yesbutton.
    /// </summary>
    public void YesbuttonCall()
    {
        SoundManager.GetInstance().PlayButtonSound();
        SoundManager.GetInstance().StartBackGroungMusic();
        // Lets the device sleep again after gameplay.
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
        uiManager.ActiveGameOveUI();
    }

    //NO BUTTON IS PRESSED
    /// <summary>
    /// The no button call.
    /// </summary>
    public void NoButtonCall()
    {
        SoundManager.GetInstance().PlayButtonSound();
        gamePlay.ResumeGame();
        uiManager.BackButtonCall();
    }
}
