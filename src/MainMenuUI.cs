using UnityEngine;

/// <summary>
/// The home panel: each button plays the button sound and opens its panel in place of this one.
/// </summary>
public class MainMenuUI : MonoBehaviour
{
    UIManager uiManager;

    void Start()
    {
        uiManager = transform.parent.GetComponent<UIManager>();
    }

    void OpenPanel(string _name)
    {
        SoundManager.GetInstance().PlayButtonSound();
        uiManager.ActivePanelByNameAndDeletePrevious(_name);
    }

    public void PlayButtonCall()
    {
        OpenPanel("PackSelectionUI");
    }

    public void HowToPlayButtonCall()
    {
        OpenPanel("HowToPalyUI");
    }

    public void AddAPhraseButtonCall()
    {
        OpenPanel("AddAPhraseUI");
    }

    public void AboutButtonCall()
    {
        OpenPanel("AboutPanelUI");
    }

    public void LoginButtonCall()
    {
        OpenPanel("LoginPanelUI");
    }
}
