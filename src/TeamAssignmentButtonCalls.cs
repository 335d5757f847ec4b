/*
 * Forwards the back and next buttons to the TeamAssignmentUI on the same object, which Start
 * fetches; next plays the button sound first.
 */
using UnityEngine;

public class TeamAssignmentButtonCalls : MonoBehaviour
{
    private TeamAssignmentUI teamAssignmentUI;

    // Start is called before the first frame update
    void Start()
    {
        teamAssignmentUI = this.GetComponent<TeamAssignmentUI>();
    }

   public void BackButtonCall()
    {
        teamAssignmentUI.BackButtonIsPressed();
    }

    public void NextButtonCall()
    {
        SoundManager.GetInstance().PlayButtonSound();
        teamAssignmentUI.NextButtonIsPressed();
    }
}
