/*
 * Handles the login page. Skip returns through the UIManager on the parent object, and the two
 * login buttons hand off to the social media service.
 */
using UnityEngine;

public class LoginPanelUI : MonoBehaviour
{
    UIManager uiManager;

    void Start()
    {
        uiManager = transform.parent.GetComponent<UIManager>();
    }

    public void SkipButtonIsPressed()
    {
        uiManager.BackButtonCall();
    }

    public void LoginFacebook()
    {
        Services.GetInstance().GetSocialMediaServices().LoginFacebook();
    }

    public void LoginTwitter()
    {
        Services.GetInstance().GetSocialMediaServices().LoginTwitter();
    }
}
