/*
 * Passes round-time button presses on to the AddRoundTimeUI on the same object. The two time
 * choices play the button sound first, and back does not.
 */
using UnityEngine;

public class AddRoundTimeButtonCalls : MonoBehaviour
{

    AddRoundTimeUI addRoundTimeUI;

    // Start is called before the first frame update
    void Start()
    {
        addRoundTimeUI = GetComponent<AddRoundTimeUI>();
    }

    public void BackButtonCall()
    {
        addRoundTimeUI.BackButtonIsPressaed();
    }

    public void ThirtySecButtonCall()
    {
        SoundManager.GetInstance().PlayButtonSound();
        addRoundTimeUI.ThirtySecButtonIsPressed();
    }

    public void SixtySecButtonCall()
    {
        SoundManager.GetInstance().PlayButtonSound();
        addRoundTimeUI.SixtySecButtonIsPressed();
    }
}
