/*
 * Relays Add-a-Phrase button and input-field clicks to the AddAPhraseUI component on the same
 * GameObject, with one handler per control. Phrase submission is the only handler that does more.
 * It checks network reachability, shows a toast and stops when offline, and otherwise plays the
 * button sound before forwarding the click.
 */
using UnityEngine;

public class AddAPhraseButtonCalls : MonoBehaviour
{
    AddAPhraseUI addAPhraseUI;

    // Start is called before the first frame update
    void Start()
    {
        // Looked up once in Start, and every handler below uses this cached reference.
        addAPhraseUI = GetComponent<AddAPhraseUI>();
    }

    public void BackButtonCall()
    {
        addAPhraseUI.BackButtonIsPressed();
    }

    public void HeckYesButtonCall()
    {
        addAPhraseUI.HeckYesButtonIsPressed();
    }

    public void NoThanksButtonCall()
    {
        addAPhraseUI.NoThanksButtonIsPressed();
    }

    public void FamilyFriendlyButtonCall()
    {
        addAPhraseUI.FamilyFriendlyButtonIsPressed();
    }

    public void NSFWButtonCall()
    {
        addAPhraseUI.NSFWButtonIsPressed();
    }

    public void BibleButtonCall()
    {
        addAPhraseUI.BibleButtonIsPressed();
    }

    public void ThrowdownChallengeButtonCall()
    {
        addAPhraseUI.ThrowdownChallengeButtonIsPressed();
    }

    public void OthersButtonCall()
    {
        addAPhraseUI.OthersButtonIsPressed();
    }

    public void SubmitPhraseButtonCall()
    {
        // internetReachability only reports whether a network route exists, not whether a server
        // answers, so a submission can pass this check and still fail later.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Services.GetInstance().appManger.showToastOnUiThread("Internet not available", "Message");
            return;
        }
        SoundManager.GetInstance().PlayButtonSound();
        addAPhraseUI.SubmitPhraseButtonIsPressed();
    }

    public void EmailInputFieldButtonCall()
    {
        addAPhraseUI.EmailInputFieldButtonIsPressed();
    }

    public void NameInputFieldButtonCall()
    {
        addAPhraseUI.NameInputFieldButtonIsPressed();
    }

    public void PhraseInputFieldButtonCall()
    {
        addAPhraseUI.PhraseInputFieldButtonIsPressed();
    }

    public void LocationInputFieldButtonCall()
    {
        addAPhraseUI.LocationInputFieldButtonIsPressed();
    }
}
