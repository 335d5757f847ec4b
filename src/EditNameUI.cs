/*
 * Opens the touch-screen keyboard with its own input line hidden, and each frame copies the
 * keyboard's text into inputField. When the keyboard reports done, the text goes to the sibling
 * TeamAssignmentUI and the parent UIManager goes back, closing this panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class EditNameUI : MonoBehaviour
{
    private UIManager uiManager;
    public InputField inputField;
    private TouchScreenKeyboard keyboard;
    private bool canEditName;

    private void OnEnable()
    {
        canEditName = true;
        inputField.shouldHideMobileInput = false;
        TouchScreenKeyboard.hideInput = true;
        keyboard = TouchScreenKeyboard.Open(null);
    }
    // Start is called before the first frame update
    void Start()
    {
        uiManager = transform.parent.GetComponent<UIManager>();
    }

    private void updateName(string _name)
    {
        transform.parent.Find("TeamAssignmentUI").GetComponent<TeamAssignmentUI>().ChangePlayerName(_name);
    }

    // Update is called once per frame
    void Update()
    {
        inputField.text = keyboard.text;
        if (keyboard.done && canEditName)
        {
            // Cleared so the name is handed off only once per enable, even if done still reads
            // true on later frames.
            canEditName = false;
            Debug.Log("name is done");
            updateName(inputField.text);
            uiManager.BackButtonCall();
        }
    }

    public void BackButtonCall()
    {
        uiManager.BackButtonCall();
    }

}
