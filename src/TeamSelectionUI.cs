/*
 * On enable, sets a static flag and shows the chosen pack's name in the heading and its shadow.
 * Picking two, three or four teams generates that many teams in the app manager and replaces this
 * panel with AddRoundTimeUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeamSelectionUI : MonoBehaviour
{
    public Text headingText;
    public Text headingShadowText;
    /// <summary>
    /// Static, so it is shared by every instance; it is set on each enable and nothing here clears
    /// it.
    /// </summary>
    public static bool teamSelectionUIActivated = false;
    private UIManager uiManager;
    private void OnEnable()
    {
        teamSelectionUIActivated = true;
        // OnEnable runs before Start, so uiManager is still unset here; this step reads only the
        // app manager.
        SetPanelOnEnable();
    }
    // Start is called before the first frame update
    void Start()
    {
        uiManager = transform.parent.GetComponent<UIManager>();
    }

    private void SetPanelOnEnable()
    {
        headingText.text = Services.GetInstance().appManger.GetPalyPack().phrasePackName;
        headingShadowText.text = Services.GetInstance().appManger.GetPalyPack().phrasePackName;
    }

    public void BackButtonIsPressaed()
    {
        uiManager.BackButtonCall();
    }

    public void TwoTeamsButtonIsPressed()
    {
       // Teams are generated before the panel swap, so the panel that follows can read them.
       Services.GetInstance().appManger.GenerateTeams(2);
        uiManager.ActivePanelByNameAndDeletePrevious("AddRoundTimeUI");
    }

    public void ThreeTeamsButtonIsPressed()
    {
        Services.GetInstance().appManger.GenerateTeams(3);
        uiManager.ActivePanelByNameAndDeletePrevious("AddRoundTimeUI");
    }

    public void FourTeamsButtonIsPressed()
    {
        Services.GetInstance().appManger.GenerateTeams(4);
        uiManager.ActivePanelByNameAndDeletePrevious("AddRoundTimeUI");
    }

}
