/*
 * Runs the splash screen. On a first launch, or when the data file is missing, it sets the launch
 * flag and shows the download message, then checks the network after one second. With no network
 * and no data file it shows the no-internet popup; otherwise it asks the data-file service to load
 * from the server. When the service calls back, an iTween value tween fills the foreground bar to
 * 0.8 and then starts loading the Menus scene asynchronously. While that scene loads, the bar
 * fills the remaining space.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SplashScreenUI : MonoBehaviour
{
    public Text loadingText;
    public GameObject noInternetPopupUIObj;
    public Image foreground;
    public Image progrressForeground;
    private float x_posOfForegroundObj;
    private float updatedValueOfBar;

    AsyncOperation loadOp;

    private void OnEnable()
    {
        this.updatedValueOfBar = 0;
    }
    void Start()
    {
        CheckInternetForConection();
    }

    public void CheckInternetForConection()
    {
        // GetInt returns 0 when the key is missing, so a fresh install counts as a first launch;
        // once the flag is 1, the message still shows whenever the data file is absent.
        if(PlayerPrefs.GetInt("isNotFirstTime") == 0 ||  !Services.GetInstance().GetDataFileSevices().IsFileExist())
        {
            PlayerPrefs.SetInt("isNotFirstTime", 1);
            loadingText.text = "Downloading packs. Please wait...";
        }
        StartCoroutine(CheckInternet());
    }

    IEnumerator CheckInternet()
    {
        yield return new WaitForSeconds(1f);
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            if (Services.GetInstance().GetDataFileSevices().IsFileExist() == false)
            {
                Debug.Log("no internet conection");
                noInternetPopupUIObj.SetActive(true);
            }
            else
            {
                // Offline with an existing data file still goes through LoadServer, the same as
                // the online path.
                Services.GetInstance().GetDataFileSevices().LoadServer(this.OnUserInfoRefresh, this.progrressForeground);
            }
        }
        else
        {
            Services.GetInstance().GetDataFileSevices().LoadServer(this.OnUserInfoRefresh, this.progrressForeground);
        }
    }
    protected void OnUserInfoRefresh()
    {
        BarFiller(0, 0.8f, 0);
    }
    void BarFiller(float from, float to, float _time)
    {
        // iTween calls Filler and OnCompleteFiller by name on this object, so renaming either
        // method stops the bar or the scene load.
        iTween.ValueTo(gameObject, iTween.Hash("from", from, "to", to, "time", _time, "onupdatetarget", this.gameObject, "onupdate", "Filler", "easetype", iTween.EaseType.linear, "oncomplete", "OnCompleteFiller", "oncompletetarget", this.gameObject));
    }
    void Filler(float newValue)
    {
        this.UpdateLoadingBarValue(newValue);
        // Kept so LoadALevel can scale the load progress into the part of the bar that is still
        // empty.
        this.updatedValueOfBar = newValue;
    }
    void OnCompleteFiller()
    {
        LoadNextScene("Menus");
    }


    IEnumerator LoadALevel(string name)
    {
        

        loadOp = SceneManager.LoadSceneAsync(name);

        while (loadOp.progress != 1)
        {
            yield return loadOp.progress;
            // With the bar at 0.8 and load progress 0.5, barPos is 0.5 × 0.2 = 0.1 and the fill
            // becomes 0.8 + 0.1 + 0.05 = 0.95.
            float barPos = loadOp.progress * (1 - this.updatedValueOfBar);
            UpdateLoadingBarValue(this.updatedValueOfBar + barPos + 0.05f);
        }
    }

    public void UpdateLoadingBarValue(float value)
    {
        foreground.GetComponent<Image>().fillAmount = value;
    }
    public void LoadNextScene(string name)
    {
        StartCoroutine(LoadALevel(name));
    }
}
