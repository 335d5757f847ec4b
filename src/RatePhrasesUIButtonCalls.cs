using UnityEngine;


/// <summary>
/// Button targets for the rating screen. They need a RatePhrasesUI on the same GameObject.
/// </summary>
public class RatePhrasesUIButtonCalls : MonoBehaviour 
{
    private RatePhrasesUI ratePhrasesUI;

    void Start () 
    {
        ratePhrasesUI = GetComponent<RatePhrasesUI>();
    }

    /// <summary>
    /// Raises the back button call event.
    /// </summary>
    public void BackButtonCall()
    {
        // No button sound here, unlike submit.
        ratePhrasesUI.BackButtonIsPressed();
    }

    //SUBMIT BUTTON IS PRESSED
    /// <summary>
    /// Raises the submit button call event.
    /// </summary>
    public void SubmitButtonCall()
    {
        SoundManager.GetInstance().PlayButtonSound();
        ratePhrasesUI.SubmitButtonIspressed();
    }
}
