/*
 * Starts the game outside the engine. Main registers two scene builders by name, then calls
 * Player.Run with "Splash" and the console's input and output. Each builder makes its scene's
 * objects in code. BuildSplash wires a text, two fill bars and a hidden retry popup into a
 * SplashScreenUI, and adds a waiting panel and a permissions object. BuildMenus makes only a
 * Canvas holding the UIManager.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays the engine's part, registering the game's two scenes, and runs the player from
/// Splash on typed commands.
/// </summary>
public class Program
{
    public static void Main(string[] args)
    {
        RegisterScenes();
        Player.Run("Splash", Console.In, Console.Out);
    }

    public static void RegisterScenes()
    {
        Player.AddScene("Splash", BuildSplash);
        Player.AddScene("Menus", BuildMenus);
    }

    /// <summary>
    /// Creates a named object and parents it under _parent's transform, so each splash piece hangs
    /// off SplashScreen or the popup.
    /// </summary>
    static GameObject NewObject(string _name, GameObject _parent)
    {
        GameObject obj = new GameObject(_name);
        obj.transform.SetParent(_parent.transform);
        return obj;
    }

    static void BuildSplash()
    {
        GameObject splash = new GameObject("SplashScreen");
        Text loadingText = NewObject("LoadingText", splash).AddComponent<Text>();
        loadingText.text = "Loading...";
        Image loadingBar = NewObject("LoadingBar", splash).AddComponent<Image>();
        // Both bars start empty; an Image's fillAmount runs from 0 to 1.
        loadingBar.fillAmount = 0;
        Image downloadBar = NewObject("DownloadBar", splash).AddComponent<Image>();
        downloadBar.fillAmount = 0;
        GameObject noInternetPopup = NewObject("NoInternetPopup", splash);
        Button retryButton = NewObject("RetryButton", noInternetPopup).AddComponent<Button>();
        // The popup is hidden after its button is added, so both start inactive.
        noInternetPopup.SetActive(false);

        SplashScreenUI splashScreenUI = splash.AddComponent<SplashScreenUI>();
        splashScreenUI.loadingText = loadingText;
        splashScreenUI.foreground = loadingBar;
        splashScreenUI.progrressForeground = downloadBar;
        splashScreenUI.noInternetPopupUIObj = noInternetPopup;
        retryButton.onClick.AddListener(splashScreenUI.CheckInternetForConection);

        GameObject waitingPanel = new GameObject("WaitingPanel");
        GameObject loadingImage = NewObject("LoadingImage", waitingPanel);
        loadingImage.AddComponent<Image>();
        waitingPanel.AddComponent<WaitingPanelUI>().loadingImage = loadingImage.transform;

        new GameObject("Permissions").AddComponent<AndroidPermissionsUsageExample>();
    }

    static void BuildMenus()
    {
        // Panels such as AboutPanelUI find this manager through transform.parent, so they must be
        // children of this Canvas.
        new GameObject("Canvas").AddComponent<UIManager>();
    }
}
