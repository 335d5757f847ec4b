/*
 * Forwards the back button and the two-, three- and four-team buttons to the TeamSelectionUI on
 * the same object, fetched in Start. The team-count buttons play the button sound first; back
 * relies on UIManager.BackButtonCall, which plays its own sound.
 */
using UnityEngine;

public class TeamSelectionButtonCalls : MonoBehaviour
{
    private TeamSelectionUI teamSelectionUI;
    // Start is called before the first frame update
    void Start()
    {
        teamSelectionUI = this.GetComponent<TeamSelectionUI>();
    }

    public void BackButtonCall()
    {
        teamSelectionUI.BackButtonIsPressaed();
    }

    public void TwoTeamsButtonCall()
    {
        SoundManager.GetInstance().PlayButtonSound();
        teamSelectionUI.TwoTeamsButtonIsPressed();

    }

    public void ThreeTeamsButtonCall()
    {
        SoundManager.GetInstance().PlayButtonSound();
        teamSelectionUI.ThreeTeamsButtonIsPressed();
    }

    public void FourTeamsButtonIsCall()
    {
        SoundManager.GetInstance().PlayButtonSound();
        teamSelectionUI.FourTeamsButtonIsPressed();
    }
}
