/*
 * Drives the how-to-play screen. It switches between two rule tabs by toggling each tab button's
 * image and its text block, opens external pages for cleaning instructions and purchasing, and
 * hands the back action to the parent's UIManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class HowToPalyUI : MonoBehaviour
{
    UIManager uiManager;
    public Button traditionalButtonObj;
    public Button alternateButtonObj;

    public GameObject traditionalTextObj;
    public GameObject alternateTextObj;

    void OnEnable() { }

    // Use this for initialization
    void Start()
    {
        // The UIManager is taken from the parent object and used by BackButtonIsPressed.
        uiManager = transform.parent.GetComponent<UIManager>();
    }

    public void BackButtonIsPressed()
    {
        uiManager.BackButtonCall();
    }

    public void CleaningInstructionsButtonIsPressed()
    {
        Application.OpenURL("https://partygame.example/rules-2/");
    }

    public void PurchaseIsPressed()
    {
        Application.OpenURL("https://partygame.example/shop/");
    }

    public void TraditionalButtonIsPressed()
    {
        Debug.Log("Traditional Button Call");

        // Only the selected tab's image is enabled, which marks it as active. Its text block is
        // shown and the other tab's text is hidden.
        traditionalButtonObj.GetComponent<Image>().enabled = true;
        alternateButtonObj.GetComponent<Image>().enabled = false;

        traditionalTextObj.SetActive(true);
        alternateTextObj.SetActive(false);

    }

    public void AlternateButtonIsPressed()
    {
        Debug.Log("Alternate Button Call");

        traditionalButtonObj.GetComponent<Image>().enabled = false;
        alternateButtonObj.GetComponent<Image>().enabled = true;

        traditionalTextObj.SetActive(false);
        alternateTextObj.SetActive(true);
    }


    void OnDestroy() { }

    void OnDisable() { Debug.Log("PrintOnDisable: script was disabled"); }

}
