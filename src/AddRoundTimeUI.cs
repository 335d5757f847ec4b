/*
 * Sets the round length to 30 or 60 seconds through appManger.ResetRoundTime and then replaces
 * this screen with TeamAssignmentUI. Back hands navigation to the parent's UIManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddRoundTimeUI : MonoBehaviour
{

    UIManager uiManager;

    // Start is called before the first frame update
    void Start()
    {
        uiManager = transform.parent.GetComponent<UIManager>();
    }

    public void BackButtonIsPressaed()
    {
        uiManager.BackButtonCall();
    }

    public void ThirtySecButtonIsPressed()
    {
        Services.GetInstance().appManger.ResetRoundTime(30);
        uiManager.ActivePanelByNameAndDeletePrevious("TeamAssignmentUI");
    }

    public void SixtySecButtonIsPressed()
    {
        Services.GetInstance().appManger.ResetRoundTime(60);
        uiManager.ActivePanelByNameAndDeletePrevious("TeamAssignmentUI");
    }
}
