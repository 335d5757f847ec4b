using UnityEngine;

/// <summary>
/// Popup asking whether to close the application.
/// </summary>
public class QuitAppPopupUI : MonoBehaviour 
{
    /// <summary>
    /// The UI manager.
    /// </summary>
    private UIManager uiManager;

    // Use this for initialization
    void Start () 
    {
        uiManager = transform.parent.GetComponent<UIManager> ();
    }

	/// <summary>
	/// Raises the yes button call event.
	/// </summary>
	public void YesButtonCall()
    {
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }

    /// <summary>
    /// Raises the no button call event.
    /// </summary>
    public void NoButtonCall()
    {
        uiManager.BackButtonCall();
    }
}
