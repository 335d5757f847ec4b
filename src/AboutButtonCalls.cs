/*
 * Forwards About-panel button clicks to the AboutPanelUI on the same GameObject, playing the
 * button sound first only for the purchase and feedback buttons.
 */
using UnityEngine;

public class AboutButtonCalls : MonoBehaviour
{
    private AboutPanelUI aboutPanelUI;

    // Start is called before the first frame update
    void Start()
    {
        // Cached once in Start, so every handler needs an AboutPanelUI on this GameObject.
        aboutPanelUI = GetComponent<AboutPanelUI>();
    }

    public void BackButtonCall()
    {
        aboutPanelUI.BackButtonIsPressed();
    }

    public void PurchaseButtonCall()
    {
        SoundManager.GetInstance().PlayButtonSound();
        aboutPanelUI.PurchaseButtonIsPreSsed();
    }

    public void SublmitFeedbackButtonCall()
    {
        SoundManager.GetInstance().PlayButtonSound();
        aboutPanelUI.SublmitFeedbackButtonIsPressed();
    }

    public void EULAButtonCall()
    {
        aboutPanelUI.EULAButtonIsPreSsed();
    }

    public void CACIconButtonCall()
    {
        aboutPanelUI.CACIconButtonIsPressed();
    }

}
