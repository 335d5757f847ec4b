/*
 * Handles the About page's buttons. Back goes through the UIManager that Start finds on the parent
 * object. Each other button opens a fixed web page with Application.OpenURL.
 */
using UnityEngine;

/// <summary>
/// About page: its buttons open the game's pages on its website.
/// </summary>
public class AboutPanelUI : MonoBehaviour
{
    UIManager uiManager;

    void Start()
    {
        // The panel has to sit under the object holding UIManager for Back to work.
        uiManager = transform.parent.GetComponent<UIManager>();
    }

    public void BackButtonIsPressed()
    {
        uiManager.BackButtonCall();
    }

    public void PurchaseButtonIsPreSsed()
    {
        Application.OpenURL("https://partygame.example/shop/");
    }

    public void SublmitFeedbackButtonIsPressed()
    {
        Application.OpenURL("https://partygame.example/feedback/");
    }

    public void EULAButtonIsPreSsed()
    {
        Application.OpenURL("https://partygame.example/eula/");
    }

    public void CACIconButtonIsPressed()
    {
        Application.OpenURL("https://partygame.example/");
    }
}
