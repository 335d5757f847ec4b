/*
 * Forwards the login panel's skip and login button events to the LoginPanelUI component on the
 * same object.
 */
using UnityEngine;

public class LoginPanelButtonCalls : MonoBehaviour {

    LoginPanelUI loginPanelUI;

    // Use this for initialization
    void Start () {
        loginPanelUI = GetComponent<LoginPanelUI>();
    }

    public void SkipButtonCall()
    {
        loginPanelUI.SkipButtonIsPressed();
    }

    public void FacebookLoginButtonCall()
    {
        loginPanelUI.LoginFacebook();
    }

    public void TwitterLoginButtonCall()
    {
        loginPanelUI.LoginTwitter();
    }
}
