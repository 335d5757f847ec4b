/*
 * Fetches the phrase packs from the server at startup and caches the reply in a file under the
 * persistent data path. When the request fails, it falls back to that file. LoadServer's coroutine
 * parses the packs, gives the store the product IDs for the current platform, and then lets the
 * user service load with the caller's callback. Purchases come back through
 * UnlockPhrasePackByBuying, which rewrites the same file so the unlock outlasts a restart.
 * Submissions and ratings are posted as JSON through one shared coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// Downloads the phrase packs from the phrase server and keeps them in a data file, so that they
/// load offline too. Suggested phrases and ratings go to the same server.
/// </summary>
public class DataFileServices : MonoBehaviour
{
    /// <summary>
    /// The paths "packs", "phrases" and "ratings" are appended straight to this, so the setting
    /// must end in "/": a base of .../api/ gives .../api/packs.
    /// </summary>
    public string serverURL;

    private const string DATA_FILE_NAME = "PhrasePacks.json";
    /// <summary>
    /// Packs per page, used by both GetPhrasePacksPage and GetTotalPackPages.
    /// </summary>
    private const int ONE_PAGE_COUNT = 8;

    /// <summary>
    /// Empty until LoadPhrasePacks has run, and it stays empty if both the download and the cached
    /// file are missing.
    /// </summary>
    private List<PhrasePack> phrasePacks = new List<PhrasePack>();
    private User user = new User();
    /// <summary>
    /// Run after a purchase unlocks packs; null until it is set.
    /// </summary>
    private Action unlockPhrasePackCallBack;
    private JsonManager jsonManager = new JsonManager();

    /// <summary>
    /// Awake runs as Services adds this component, so the address is set before any request; Trim
    /// drops a trailing newline from the text file.
    /// </summary>
    private void Awake()
    {
        // The address is a setting: Resources/ServerSettings.txt.
        serverURL = Resources.Load<TextAsset>("ServerSettings").text.Trim();
    }

    private string GetDataFilePath()
    {
        // Application.persistentDataPath is kept across app restarts, which is what lets the cache
        // work offline.
        return Path.Combine(Application.persistentDataPath, DATA_FILE_NAME);
    }

    public bool IsFileExist()
    {
        return File.Exists(GetDataFilePath());
    }

    public void LoadServer(Action _onLoaded, Image _progressBar)
    {
        StartCoroutine(LoadPhrasePacks(_onLoaded, _progressBar));
    }

    IEnumerator LoadPhrasePacks(Action _onLoaded, Image _progressBar)
    {
        UnityWebRequest www = UnityWebRequest.Get(serverURL + "packs");
        yield return www.SendWebRequest();
        _progressBar.fillAmount = www.downloadProgress;

        string packsJson = null;
        if (string.IsNullOrEmpty(www.error))
        {
            packsJson = www.downloadHandler.text;
            // A good reply replaces the cache, so the next offline start sees the latest packs.
            File.WriteAllText(GetDataFilePath(), packsJson);
        }
        else
        {
            Debug.Log("packs download failed: " + www.error);
            // With no network and no cache, packsJson stays null and the pack list keeps its
            // earlier contents.
            if (IsFileExist())
            {
                packsJson = File.ReadAllText(GetDataFilePath());
            }
        }
        if (packsJson != null)
        {
            // The file holds the server's whole reply; only its phrasePacks list is kept.
            phrasePacks = jsonManager.ConvertToObj<PhrasePackServer>(packsJson).phrasePacks;
        }

        // The store learns the product IDs of this platform.
        List<string> productIDs = new List<string>();
        foreach (PhrasePack pack in phrasePacks)
        {
            // Picks the iOS ID on iPhone and the Android ID on every other platform, including the
            // editor. Packs with no ID for the platform are left out.
            string productID = Application.platform == RuntimePlatform.IPhonePlayer ? pack.phrasePackInAppIDIOS : pack.phrasePackInAppIDAndroid;
            if (!string.IsNullOrEmpty(productID))
            {
                productIDs.Add(productID);
            }
        }
        Services.GetInstance().GetIAPServices().InitializePurchasing(productIDs);

        // The user service gets _onLoaded, so the caller hears back only after the packs are read
        // and the store set-up has started.
        Services.GetInstance().GetUserServices().LoadService(_onLoaded);
    }

    public List<PhrasePack> GetPheasePacks()
    {
        return phrasePacks;
    }

    public int GetOnePageCount()
    {
        return ONE_PAGE_COUNT;
    }

    /// <summary>
    /// Pages count from 1.
    /// </summary>
    public List<PhrasePack> GetPhrasePacksPage(int _page)
    {
        // Example: with 19 packs, page 3 gives start 16 and count min(8, 3) = 3. Page 4 clamps
        // start to 19 and returns an empty list.
        int start = Math.Min((_page - 1) * ONE_PAGE_COUNT, phrasePacks.Count);
        return phrasePacks.GetRange(start, Math.Min(ONE_PAGE_COUNT, phrasePacks.Count - start));
    }

    public int GetTotalPackPages()
    {
        // The float cast matters: integer division gives 19 / 8 = 2 pages, while CeilToInt(2.375)
        // gives 3.
        return Mathf.CeilToInt(phrasePacks.Count / (float)ONE_PAGE_COUNT);
    }

    public void SetUnlockPhrasePackByBuyingCallBack(Action _callBack)
    {
        unlockPhrasePackCallBack = _callBack;
    }

    /// <summary>
    /// Called by the store on a paid purchase: unlocks the pack of that product, saves it, and
    /// tells the pack selection.
    /// </summary>
    public void UnlockPhrasePackByBuying(string _productID)
    {
        foreach (PhrasePack pack in phrasePacks)
        {
            // An ID for either platform matches, and every pack sharing that ID is unlocked.
            if (pack.phrasePackInAppIDAndroid == _productID || pack.phrasePackInAppIDIOS == _productID)
            {
                pack.isPhrasePackLocked = false;
            }
        }
        // Saved in the same shape as the server reply, so LoadPhrasePacks can read it back if a
        // later download fails.
        PhrasePackServer data = new PhrasePackServer();
        data.success = true;
        data.phrasePacks = phrasePacks;
        File.WriteAllText(GetDataFilePath(), jsonManager.ConvertToJson(data));

        if (unlockPhrasePackCallBack != null)
        {
            unlockPhrasePackCallBack();
        }
    }

    public void SubmitAPhrase(PhraseSubmission _phraseSubmission, Action<string> _onReply)
    {
        // _onReply gets the server's raw text, or the failure JSON from PostToServer.
        StartCoroutine(PostToServer("phrases", jsonManager.ConvertToJson(_phraseSubmission), _onReply));
    }

    public void RatePhases(List<PhraseRate> _phraseRates)
    {
        // Rating replies are only logged; nothing reaches the caller.
        StartCoroutine(PostToServer("ratings", jsonManager.ConvertToJson(_phraseRates), reply => Debug.Log("ratings reply: " + reply)));
    }

    /// <summary>
    /// A failed request hands on a reply whose success is false.
    /// </summary>
    IEnumerator PostToServer(string _path, string _json, Action<string> _onReply)
    {
        // Sends the JSON body with content type application/json to the server base plus _path.
        UnityWebRequest www = UnityWebRequest.Post(serverURL + _path, _json, "application/json");
        yield return www.SendWebRequest();

        if (string.IsNullOrEmpty(www.error))
        {
            _onReply(www.downloadHandler.text);
        }
        else
        {
            Debug.Log(_path + " request failed: " + www.error);
            _onReply(jsonManager.ConvertToJson(new PhrasePackServer()));
        }
    }

    public User GetUser()
    {
        return user;
    }
}
