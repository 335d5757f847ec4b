using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Holds what one game is played with: the pack, the teams, the round time and the phrases used.
/// </summary>
public class AppManager : MonoBehaviour
{
    private int roundTimeInSec = 60;
    private PhrasePack playingPack;
    private List<Team> playingTeams = new List<Team>();
    private List<Phrase> usedPhrases = new List<Phrase>();

    /// <summary>
    /// Shows "title: message" as an Android toast, on the activity's UI thread.
    /// </summary>
    public void showToastOnUiThread(string _message, string _title)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            AndroidJavaClass toastClass = new AndroidJavaClass("android.widget.Toast");
            AndroidJavaObject toast = toastClass.CallStatic<AndroidJavaObject>("makeText", currentActivity, _title + ": " + _message, 0);
            toast.Call("show");
        }));
    }

    public bool IsValidEmail(string _email)
    {
        return Regex.IsMatch(_email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
    }

    public void ResetRoundTime(int _seconds)
    {
        roundTimeInSec = _seconds;
    }

    public int getRoundTimeInSec()
    {
        return roundTimeInSec;
    }

    public Sprite loadSprite(string _path)
    {
        return Resources.Load<Sprite>(_path);
    }

    public void SetAPlayingPack(PhrasePack _phrasePack)
    {
        playingPack = _phrasePack;
    }

    /// <summary>
    /// Plays all the packs' phrases as one pack, named by their names joined with " &amp; ".
    /// </summary>
    public void MixPrasePacks(List<PhrasePack> _phrasePacks)
    {
        PhrasePack mixedPack = new PhrasePack();
        List<string> names = new List<string>();
        foreach (PhrasePack pack in _phrasePacks)
        {
            names.Add(pack.phrasePackName);
            mixedPack.phraseList.AddRange(pack.phraseList);
        }
        mixedPack.phrasePackName = string.Join(" & ", names);
        playingPack = mixedPack;
    }

    public PhrasePack GetPalyPack()
    {
        return playingPack;
    }

    /// <summary>
    /// Teams take the colours in TeamColor order and are named after them, e.g. "Orange".
    /// </summary>
    public void GenerateTeams(int _numberOfTeams)
    {
        playingTeams = new List<Team>();
        for (int index = 0; index < _numberOfTeams; index++)
        {
            Team team = new Team();
            team.teamColor = (TeamColor)index;
            string colorName = team.teamColor.ToString();
            team.teamName = char.ToUpper(colorName[0]) + colorName.Substring(1);
            playingTeams.Add(team);
        }
    }

    public List<Team> GetPalyingTeams()
    {
        return playingTeams;
    }

    public void ChangeTheNameOfTeam(string _name, TeamColor _teamColor)
    {
        playingTeams.Find(team => team.teamColor == _teamColor).teamName = _name;
    }

    /// <summary>
    /// The phrases guessed or passed in the last game, each once. GamePlay fills it.
    /// </summary>
    public List<Phrase> GetUsedPhrases()
    {
        return usedPhrases;
    }
}
