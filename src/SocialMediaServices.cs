/*
 * Signs the player in to Facebook or Twitter and shares screenshots on Facebook. Facebook login
 * asks only for the public profile and passes the resulting login state to the user service.
 * Twitter login only shows a toast, whether it succeeds or fails. Sharing logs in first when
 * needed, then captures the screen at the end of a frame, encodes it as PNG and posts it with a
 * caption to the player's photos. The outcome is reported in a toast.
 */
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using TwitterKit.Unity;
using UnityEngine;

public class SocialMediaServices : MonoBehaviour
{
    public void LoginFacebook()
    {
        FB.LogInWithReadPermissions(new List<string> { "public_profile" }, OnFacebookLogin);
    }

    void OnFacebookLogin(ILoginResult _result)
    {
        // Uses FB.IsLoggedIn rather than the result, so a cancelled login stores false.
        Services.GetInstance().GetUserServices().SetUserFbLoginStatus(FB.IsLoggedIn);
    }

    public void LoginTwitter()
    {
        Twitter.LogIn(
            session => Services.GetInstance().appManger.showToastOnUiThread("Twitter login is successful: " + session.userName, "Message"),
            error => Services.GetInstance().appManger.showToastOnUiThread("Twitter login failed: " + error.message, "Sorry"));
    }

    /// <summary>
    /// Signs in first where needed, then posts a screenshot of the game with a caption.
    /// </summary>
    public void UploadScreenshotOnFB()
    {
        if (FB.IsLoggedIn)
        {
            StartCoroutine(PostScreenshot());
        }
        else
        {
            FB.LogInWithReadPermissions(new List<string> { "public_profile" }, result =>
            {
                if (FB.IsLoggedIn)
                {
                    StartCoroutine(PostScreenshot());
                }
                else
                {
                    Services.GetInstance().appManger.showToastOnUiThread("Fb login failed", "Sorry");
                }
            });
        }
    }

    IEnumerator PostScreenshot()
    {
        // CaptureScreenshotAsTexture has to run after the frame is fully drawn, which is why it
        // waits for the end of the frame.
        yield return new WaitForEndOfFrame();
        Texture2D screenshot = ScreenCapture.CaptureScreenshotAsTexture();
        WWWForm form = new WWWForm();
        form.AddBinaryData("image", screenshot.EncodeToPNG(), "Screenshot.png");
        form.AddField("caption", "Just finished a hilarious round of our party game!");
        FB.API("me/photos", HttpMethod.POST, OnScreenshotPosted, form);
    }

    void OnScreenshotPosted(IGraphResult _result)
    {
        if (string.IsNullOrEmpty(_result.Error))
        {
            Services.GetInstance().appManger.showToastOnUiThread("Screenshot is shared on Facebook", "Message");
        }
        else
        {
            Services.GetInstance().appManger.showToastOnUiThread(_result.Error, "Sorry");
        }
    }
}
