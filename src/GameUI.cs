/*
 * Runs one team's timed turn. On each enable it reads the round length, caches the GamePlay and
 * GamePlayUI components on its parent, shows the team border and the current phrase, and starts
 * the countdown. Update drains the remaining time every frame and writes whole seconds to the
 * timer label. Once ten or fewer seconds remain, it starts an iTween loop that pulses the red
 * timer overlay and beeps. Next and pass buttons report each guess to GamePlay and redraw the
 * phrase. When time runs out, the tweens stop and the post-turn screen is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUI : MonoBehaviour
{

    public GameObject extraTitleText;
    public GameObject extraTitleTextLine;
    public GameObject extraDetailText;
    public GameObject submittedByText;
    public GameObject submittedByTextLine;
    public GameObject nameAndLocationText;
    public GameObject postTurnScreen;
    public AudioSource beep;

    GamePlayUI gamePlayUI;
    GamePlay gamePlay;

    /// <summary>
    /// Seconds left in the turn. OnEnable and StartTurn reset it from the round time, and Update
    /// reduces it by frame time.
    /// </summary>
    float oneTurnTimeInSec = 60;
    /// <summary>
    /// Lets the warning pulse start only once per turn. StartTurn sets it and Update clears it when
    /// the pulse is scheduled.
    /// </summary>
    bool canStartWarningTime = false;
    bool canRunTimer = false;
    /// <summary>
    /// True while the overlay fades in to red and false while it fades out. TimerColorIsChanged
    /// reads it to pick the next leg.
    /// </summary>
    bool wasTimerChangingToRed = false;
    string TimerValue;

    public GameObject hintTextObj;
    public GameObject bonusTextObj;
    public GameObject passButoonObj;

    public Image redTimer;
    public Image teamOutLineImage;

    public Text timerText;
    public Text phraseText;
    public Text phraseShadowText;

    void OnEnable()
    {
        oneTurnTimeInSec = Services.GetInstance().appManger.getRoundTimeInSec();
        Debug.Log("oneTurnTimeInSec " + oneTurnTimeInSec);

        // Both components must sit on the parent, because SetUIOnEnable uses gamePlay straight
        // away.
        gamePlayUI = transform.parent.GetComponent<GamePlayUI>();
        gamePlay = transform.parent.GetComponent<GamePlay>();

        SetUIOnEnable();
        StartTurn();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (canRunTimer)
        {

            oneTurnTimeInSec -= Time.deltaTime;

            if (oneTurnTimeInSec > 0)
            {
                float minutes = Mathf.FloorToInt(oneTurnTimeInSec / 60);
                // These are whole seconds of the full remaining time, not seconds within a minute,
                // so 75.3 s shows as 75 and 9.4 s shows as 09.
                float seconds = Mathf.FloorToInt(oneTurnTimeInSec);

                string min;
                if (minutes < 10) min = "0" + minutes.ToString();
                else min = minutes.ToString();

                string sec;
                if (seconds < 10)
                    sec = "0" + seconds.ToString();
                else sec = seconds.ToString();


                // This fires on the first frame with under 11 whole seconds left. Clearing the
                // flag stops later frames from scheduling more pulses, and the first fade to red
                // begins half a second later.
                if (seconds < 11 && canStartWarningTime)
                {
                    canStartWarningTime = false;
                    Invoke("ChangeTimerToRed", 0.5f);
                }

                TimerValue = sec;
                timerText.text = TimerValue;
            }
            else
            {
                // TurnOver clears canRunTimer, so this branch runs once per turn.
                TurnOver();
            }

        }
    }

    void StartTurn()
    {
        oneTurnTimeInSec = Services.GetInstance().appManger.getRoundTimeInSec();
        canRunTimer = true;
        canStartWarningTime = true;
        // Zeroes only the overlay's alpha and keeps its colour, so a new turn starts without a
        // leftover red pulse.
        Color temp = redTimer.color;
        redTimer.color = new Color(temp.r, temp.g, temp.b, 0);
    }

    void TurnOver()
    {
        // Stops the running iTween tweens, ending the pulse loop that TimerColorIsChanged would
        // otherwise keep restarting.
        iTween.Stop();
        canRunTimer = false;
        postTurnScreen.SetActive(true);
    }

    void SetUIOnEnable()
    {
        string teamColor = gamePlay.GetCurrentTeam().teamColor.ToString();
        // The sprite path comes from the team colour's string form, so a colour named Red loads
        // Sprites/Border_Red.
        teamOutLineImage.sprite = Services.GetInstance().appManger.loadSprite("Sprites/Border_" + teamColor);

        UpdatePhrareText();

    }

    void PlayBeep()
    {
        beep.Stop();
        beep.Play();
    }

    /// <summary>
    /// Runs on enable and after every next or pass, so it always shows whichever phrase GamePlay
    /// currently points at.
    /// </summary>
    void UpdatePhrareText()
    {
        Phrase phraseData = gamePlay.GetCurrentPhrase();

        if (string.IsNullOrEmpty(phraseData.phraseHint))
        {
            hintTextObj.SetActive(false);
        }
        else
        {
            hintTextObj.SetActive(true);
            hintTextObj.GetComponent<Text>().text = "Hint : " + phraseData.phraseHint;
        }


        if (phraseData.isBonusPhrase)
        {
            bonusTextObj.SetActive(true);
            bonusTextObj.GetComponent<Text>().text = "Bonus! (" + phraseData.phrasePoints + " Points)";
        }
        else
        {
            bonusTextObj.SetActive(false);
        }

        if (gamePlay.GetCurrentPhrase().isPassable)
        {
            passButoonObj.SetActive(true);
        }
        else
        {
            passButoonObj.SetActive(false);
        }

        phraseText.text = phraseData.phraseText;
        phraseShadowText.text = phraseData.phraseText;

        // Credit needs both a name and a location. If either one is empty, all three credit
        // objects are hidden.
        if (!string.IsNullOrEmpty(phraseData.creditName) && !string.IsNullOrEmpty(phraseData.creditLocation))
        {
            submittedByText.SetActive(true);
            submittedByTextLine.SetActive(true);
            nameAndLocationText.SetActive(true);
            nameAndLocationText.GetComponent<Text>().text = phraseData.creditName + ", " + phraseData.creditLocation;
        }
        else
        {
            submittedByText.SetActive(false);
            submittedByTextLine.SetActive(false);
            nameAndLocationText.SetActive(false);
        }

        if (!string.IsNullOrEmpty(phraseData.phraseExtraTitle) && !string.IsNullOrEmpty(phraseData.phraseExtraDetail))
        {
            extraTitleText.SetActive(true);
            extraTitleTextLine.SetActive(true);
            extraDetailText.SetActive(true);

            extraTitleText.GetComponent<Text>().text = phraseData.phraseExtraTitle;
            SetExtraDetailUnderLine(extraTitleText.GetComponent<Text>(), 0);

            extraDetailText.GetComponent<Text>().text = phraseData.phraseExtraDetail;
        }
        else
        {
            extraTitleText.SetActive(false);
            extraTitleTextLine.SetActive(false);
            extraDetailText.SetActive(false);
        }

    }

    /// <summary>
    /// Builds the underline from underscores, one per title character minus difference, with one
    /// fewer for titles longer than five characters. For example, a 6-character title with
    /// difference 0 gets 5 underscores, while a 4-character title gets 4.
    /// </summary>
    void SetExtraDetailUnderLine(Text extraDetail, int difference)
    {
        string titleText = extraDetail.text;
        int numOfChar = titleText.Length;

        if (numOfChar > 5)
        {
            numOfChar -= 1;// to match the total length of both(because of hidden spaces)
        }

        Debug.Log("Char Length :: " + numOfChar);

        // Cleared first because the loop prepends to whatever text is already there.
        extraTitleTextLine.GetComponent<Text>().text = string.Empty;
        for (int i = 0; i < numOfChar - difference; i++)
        {
            extraTitleTextLine.GetComponent<Text>().text = "_" + extraTitleTextLine.GetComponent<Text>().text;
        }
    }

    void NextButtonIsPressed()
    {
        SoundManager.GetInstance().PlayGamePlayNextButtonSound();
        // True records a guess and false, in PassButtonIsPressed, records a pass. Either way, the
        // redraw then shows the phrase GamePlay moves to.
        gamePlay.PhraseGuessStatus(true);
        UpdatePhrareText();
    }

    void PassButtonIsPressed()
    {
        SoundManager.GetInstance().PlayButtonSound();
        gamePlay.PhraseGuessStatus(false);
        UpdatePhrareText();
    }

    void ChangeTimerToRed()
    {
        wasTimerChangingToRed = true;
        ChangeTheTimerColor(0, 1, 0.48f);
    }

    void ChangeTimerTofade()
    {
        // A beep marks the start of each fade-out, so it sounds once per 0.96 s cycle of two 0.48
        // s legs.
        PlayBeep();
        wasTimerChangingToRed = false;
        ChangeTheTimerColor(1, 0, 0.48f);
    }

    void ChangeTheTimerColor(float _from, float _to, float _time)
    {

        // Tweens a float between the two values with a cubic ease-in. Each step goes to
        // CurrentValue as the overlay alpha, and TimerColorIsChanged runs on completion.
        iTween.ValueTo(gameObject, iTween.Hash("from", _from, "to", _to, "time", _time, "onupdatetarget", gameObject, "onupdate", "CurrentValue", "easetype", iTween.EaseType.easeInCubic, "oncomplete", "TimerColorIsChanged", "oncompletetarget", gameObject));
    }

    void CurrentValue(float newValue)
    {
        Color temp = redTimer.color;
        redTimer.color = new Color(temp.r, temp.g, temp.b, newValue);
    }

    /// <summary>
    /// Alternates the legs red, fade, red and so on until TurnOver stops the tweens.
    /// </summary>
    void TimerColorIsChanged()
    {
        if (wasTimerChangingToRed)
        {
            ChangeTimerTofade();
        }
        else
        {
            ChangeTimerToRed();
        }
    }

    public void PassButtonCall()
    {
        PassButtonIsPressed();
    }

    public void NextButtonCall()
    {
        NextButtonIsPressed();
    }

    /// <summary>
    /// Only halts the countdown in Update. Tweens that are already running are left alone.
    /// </summary>
    public void PauseGame() {
        canRunTimer = false;
    }

    public void ResumeGame() {
        canRunTimer = true;
    }


}
