using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test: a fresh engine with its own persistentDataPath, the phrase server stand-in on a free
/// localhost port, and the scenes registered as the start does. Commands go through the player.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly HttpListener server;
    protected readonly string serverURL;
    readonly string dataPath = Path.Combine(Path.GetTempPath(), "partygame-" + Guid.NewGuid());

    protected GameTest()
    {
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        server = PhraseServer.Start(port);
        serverURL = "http://localhost:" + port + "/";
        AndroidPermissionsManager.grantedPermissions.Clear();
        UnityPurchasing.answerPaidForTests = false;
        FB.IsLoggedIn = false;
        FB.photos.Clear();
        NewEngine();
    }

    /// <summary>
    /// The engine as the phone starts the app: the data path stays, the rest is new.
    /// </summary>
    protected void NewEngine()
    {
        Player.Reset();
        Application.persistentDataPath = dataPath;
        Program.RegisterScenes();
        Services.GetInstance().GetDataFileSevices().serverURL = serverURL;
    }

    public void Dispose()
    {
        server.Stop();
        Directory.Delete(dataPath, true);
    }

    protected static string Checked(string output)
    {
        Assert.DoesNotContain("error:", output);
        return output;
    }

    protected static string Do(params string[] commands)
    {
        string output = "";
        foreach (string command in commands) output += Checked(Player.Do(command));
        return output;
    }

    /// <summary>
    /// Starts the game from Splash and lets it reach the menu.
    /// </summary>
    protected static string Launch() => Checked(Player.Begin("Splash")) + Do("wait 2");

    protected static string Menu(string button) => Launch() + Do("click " + button);

    /// <summary>
    /// From the menu to the first pre-turn screen: Party Starters, 30 seconds a turn.
    /// </summary>
    protected static string StartGame(string teamsButton = "TwoTeamsButton") =>
        Menu("PlayButton") + Do("click Party Starters", "click " + teamsButton, "click ThirtySecButton", "click NextButton");

    /// <summary>
    /// Disables the panel and enables it again, as Unity does when a panel is hidden and shown, and
    /// lets a frame pass.
    /// </summary>
    protected static void EnableAgain(string panelName)
    {
        GameObject panel = Player.Find(panelName);
        panel.SetActive(false);
        panel.SetActive(true);
        Do("");
    }

    protected static int Lines(string screen, string line) => screen.Split('\n').Count(l => l.Trim() == line);

    protected static string TextOf(string name) => Player.Find(name).GetComponent<UnityEngine.UI.Text>().text;
}
