/*
 * Forwards the how-to-play screen's button events to the HowToPalyUI component on the same object.
 * Most of them play the button sound before forwarding.
 */
using UnityEngine;

public class HowToPalyButtonCalls : MonoBehaviour {

    HowToPalyUI howToPalyUI;

    // Use this for initialization
    void Start () {
        // The component is looked up in Start, so these handlers work only after Start has run.
        howToPalyUI = GetComponent<HowToPalyUI>();
    }

    public void BackButtoncall()
    {
        howToPalyUI.BackButtonIsPressed();
    }

    public void TraditionalButtonCall()
    {
        SoundManager.GetInstance().PlayButtonSound();
        howToPalyUI.TraditionalButtonIsPressed();
    }

    public void AlternateButtonCall()
    {
        SoundManager.GetInstance().PlayButtonSound();
        howToPalyUI.AlternateButtonIsPressed();
    }


    public void PurchseButtonCall()
    {
        SoundManager.GetInstance().PlayButtonSound();
        howToPalyUI.PurchaseIsPressed();
    }


    public void CleaningInstructionsButtonCall()
    {
        howToPalyUI.CleaningInstructionsButtonIsPressed();
    }

}
