using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


/// <summary>
/// Pack picker screen with two modes: tapping an unlocked pack plays it at once, while mix mode
/// toggles selections that are played together once more than one is chosen. Locked packs open the
/// purchase popup from either mode.
/// </summary>
public class PackSelectionUI : MonoBehaviour
{
    /// <summary>
    /// The heading text.
    /// </summary>
    public Text headingText;
    /// <summary>
    /// The heading shadow text.
    /// </summary>
    public Text headingShadowText;
    /// <summary>
    /// The mix phrase pack button.
    /// </summary>
    public GameObject mixPhrasePackButton;
    /// <summary>
    /// The next button object.
    /// </summary>
    public GameObject nextButtonObj;
    /// <summary>
    /// The pack scroll view.
    /// </summary>
    public Transform packScrollView;
    /// <summary>
    /// The pack grid.
    /// </summary>
    public Transform packGrid;
    /// <summary>
    /// The content grid.
    /// </summary>
    public Transform contentGrid;

    /// <summary>
    /// The is mis phrase pack screen.
    /// </summary>
    private bool isMisPhrasePackScreen;
    /// <summary>
    /// The UI manager.
    /// </summary>
    private UIManager uiManager;
    /// <summary>
    /// The phrase packs.
    /// </summary>
    private List<PhrasePack> phrasePacks;
    /// <summary>
    /// The phrase packs to mix.
    /// </summary>
    private List<PhrasePack> phrasePacksToMix;
    
    /// <summary>
    /// Page number that the left button loads next; while it is zero the left button does nothing.
    /// </summary>
    private int previousPageCount;
    /// <summary>
    /// The pack to buy.
    /// </summary>
    private PhrasePack packToBuy;
    /// <summary>
    /// The pack to buy object.
    /// </summary>
    private GameObject packToBuyObj;
    /// <summary>
    /// The grid layout group.
    /// </summary>
    private GridLayoutGroup gridLayoutGroup;
    /// <summary>
    /// The content child count.
    /// </summary>
    private float contentChildCount;
    /// <summary>
    /// The size of the content.
    /// </summary>
    private float contentSize;
    /// <summary>
    /// The button is pressed.
    /// </summary>
    private bool buttonIsPressed;
    /// <summary>
    /// UI Prefab Path
    /// </summary>
    const string UI_Prefab_Path = "Prefabs/UI/";
    /// <summary>
    /// True while mix mode is on, so paging redraws the mix selection panels.
    /// </summary>
    public bool isMixPackPressed;

    /// <summary>
    /// Count of total pages
    /// </summary>
    public static int pagesCount;
    /// <summary>
    /// Count of next page
    /// </summary>
    private int nextPageCount = 1;
    /// <summary>
    /// The scroll position.
    /// </summary>
    public static float prevScrollPosition;
    /// <summary>
    /// The right button clicked.
    /// </summary>
    private bool rightButtonClicked = true;

    /// <summary>
    /// Ons the enable.
    /// </summary>
    void OnEnable()
    {
        // Assumes eight packs per page, for example 17 packs give 3 pages. This ignores the page
        // size reported by the data service.
        pagesCount = Mathf.CeilToInt (Services.GetInstance().GetDataFileSevices().GetPheasePacks().Count / 8f );
        // A new list on every enable, so selections from an earlier visit are dropped and the
        // screen always opens in normal select mode.
        phrasePacksToMix = new List<PhrasePack> ();
        isMisPhrasePackScreen = false;
        isMixPackPressed = false;
        // Removes the buttons of an earlier enable, then adds a fresh button for every pack to
        // contentGrid.
        foreach (Transform child in contentGrid)
        {
            Destroy(child.gameObject);
        }
        SpawningPack();
    }

    // Use this for initialization
    void Start()
    {
        uiManager = transform.parent.GetComponent<UIManager>();
    }

    /// <summary>
    /// Spawns the packs pages on enable.
    /// </summary>
    void SpawnPacksPagesOnEnable()
    {
        // Only runs once, so only the first page gets buttons and nextPageCount moves on to page
        // 2.
        for (int i = 1; i <= 1; i++)
        {
            phrasePacks = Services.GetInstance().GetDataFileSevices().GetPhrasePacksPage(i);
            if (phrasePacks.Count > 0)
            {
                nextPageCount++;
                for (int j = 0; j < phrasePacks.Count; j++)
                {
                    GameObject obj = Instantiate(Resources.Load(UI_Prefab_Path + "PackButton")) as GameObject;
                    obj.transform.SetParent(packGrid);
                    obj.transform.localScale = Vector3.one;
                    UpdatePack(phrasePacks[j], obj);
                }
            }
        }
    }
    /// <summary>
    /// Spawns the pack.
    /// </summary>
    void SpawningPack()
    {
        phrasePacks = Services.GetInstance().GetDataFileSevices().GetPheasePacks();

        for (int i = 0; i < phrasePacks.Count; i++)
        {
            GameObject obj = Instantiate(Resources.Load(UI_Prefab_Path + "PackButton")) as GameObject;
            obj.transform.SetParent(contentGrid );
            obj.transform.localScale = Vector3.one;
            UpdatePack(phrasePacks[i], obj);
        }
    }
    /// <summary>
    /// The texture2 d.
    /// </summary>
   /// <param name="_image64">Image64.</param>
    Texture2D Convert64ToTexture2D(string _image64)
    {
        // LoadImage resizes the texture to fit the decoded image, so the 1x1 starting size does
        // not matter.
        Texture2D tx = new Texture2D (1, 1);
        tx.LoadImage (Convert.FromBase64String (_image64));
        tx.Apply ();
        return tx;
    }

    //******************************
    //    UPDATING PACK BUTTON
    //******************************
    /// <summary>
    /// The pack.
    /// </summary>
    /// <param name="_phrasePack">Phrase pack.</param>
    /// <param name="pack">Game Object</param>
    void UpdatePack(PhrasePack _phrasePack, GameObject pack, bool fromBuyCallback = false)
    {
        // Marks a pack as new, which hides the updated badge, so a pack never shows both badges at
        // once.
        bool isNewImage = false;
        pack.transform.Find("AgeText").GetComponent<Text>().text = "Age " + _phrasePack.phrasePackAgeLimit + "+";
        pack.transform.Find("NameText").GetComponent<Text>().text =_phrasePack.phrasePackName ;

        //check new phrase pack
        var d = System.DateTime.UtcNow - new DateTime(1970, 1, 1);
        // The absolute value is used, so a created_at time in the future also counts as new if it
        // is within 7 days.
        var _difrrent = Mathf.Abs(_phrasePack.created_at - (int)d.TotalSeconds);

        //check updated phrase pack
        var _difrrentUpdate = (int)d.TotalSeconds - _phrasePack.updated_at;
        string priceText;
        string productID = null;
        if (string.IsNullOrEmpty (_phrasePack.phrasePackIcon))
        {
            pack.transform.Find("Icon").gameObject.SetActive (false);
        } 
        else 
        { 
            //set Image
            pack.transform.Find("Icon").GetComponent<ImageDownloader.RemoteImageBehaviour>().Load(_phrasePack.phrasePackIcon, true); 
        }

        // Builds without a matching platform, including the macOS editor, get no product ID. They
        // then show "NA" when locked or "Free" when unlocked.
        if (Application.platform == RuntimePlatform.Android)
        {
            productID = _phrasePack.phrasePackInAppIDAndroid;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            productID = _phrasePack.phrasePackInAppIDIOS;
        }else if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            productID = _phrasePack.phrasePackInAppIDAndroid;
        }

        // A pack with no product ID shows "NA". SelectPack reads this text back to refuse opening
        // the purchase popup.
        if (string.IsNullOrEmpty (productID))
        {
            priceText = "NA";
        } 
        else 
        {
            priceText = Services.GetInstance ().GetIAPServices ().GetProductPriceByID (productID);
        }

        // 604800 seconds is 7 × 24 × 3600, so a pack created within the last 7 days gets the new
        // badge.
        if (_difrrent < 604800) 
        {
            //604800  7days time out
            
            pack.transform.Find("NewImage").gameObject.SetActive (true);
            isNewImage = true;

        } 
        else 
        {  
            pack.transform.Find("NewImage").gameObject.SetActive (false);
        }

        // 172800 seconds is 2 days, so the updated badge appears for updates within the last 2
        // days unless the pack is already marked new.
        if (_difrrentUpdate < 172800 && !isNewImage) 
        {
            //172800  2days time out
            pack.transform.Find("UpdatedImage").gameObject.SetActive (true);
        } 
        else 
        {  
            pack.transform.Find("UpdatedImage").gameObject.SetActive (false);
        }

        if (_phrasePack.isPhrasePackLocked) 
        {
            pack.transform.Find("LockSprite").gameObject.SetActive (true);
            pack.transform.Find("UnlockSprite").gameObject.SetActive (false);

            //textprice
            pack.transform.Find("UnlockFreeSprite").gameObject.SetActive (false);
            pack.transform.Find("PriceText").GetComponent<Text> ().text = priceText;
        } 
        else 
        {
            pack.transform.Find("LockSprite").gameObject.SetActive (false);

            if (string.IsNullOrEmpty (productID))
            {
                pack.transform.Find("UnlockSprite").gameObject.SetActive (false);
                pack.transform.Find("UnlockFreeSprite").gameObject.SetActive (true);
                //textprice
                pack.transform.Find("PriceText").GetComponent<Text> ().text = "Free";
            } 
            else 
            {
                pack.transform.Find("UnlockSprite").gameObject.SetActive (true);
                pack.transform.Find("UnlockFreeSprite").gameObject.SetActive (false);
                //textprice
                pack.transform.Find("PriceText").GetComponent<Text> ().text = String.Empty;
            }
            // After a purchase made in mix mode, the newly unlocked pack shows the blue panel
            // unselected and hides the red one, so it becomes selectable.
            if (fromBuyCallback && isMisPhrasePackScreen)
            {
                pack.transform.Find("BlueSelectionPanel").gameObject.SetActive (true);
                pack.transform.Find ("BlueSelectionPanel").transform.GetChild (0).gameObject.SetActive (false);
                pack.transform.Find("RedSelectionPanel").gameObject.SetActive (false);
            }
        }

        // Clears earlier listeners first, because this method runs again on the same button after
        // a purchase and would otherwise stack up click handlers.
        pack.GetComponent<Button>().onClick.RemoveAllListeners();
        pack.GetComponent<Button>().onClick.AddListener(() =>
            {
                SelectPack(_phrasePack, pack.transform);
            }
        );

        //packID
        pack.GetComponent<PackIDContainer>().phrasePackID = _phrasePack.phrasePackID;
    }

    /// <summary>
    /// Selects the pack.
    /// </summary>
    /// <param name="_currentPack">Current pack.</param>
    /// <param name="_packObj">Pack object.</param>
    void SelectPack(PhrasePack _currentPack, Transform _packObj)
    {
        //CAll Back When Pack is Selected
        SoundManager.GetInstance().PlayButtonSound();
        // In mix mode an unlocked, non-empty pack toggles its checkmark and its place in the mix
        // list. The checkmark state decides whether the pack is added or removed.
        if (isMisPhrasePackScreen) 
        {
            if (!_currentPack.isPhrasePackLocked)
            {
                Debug.Log("Phrase pack is unlocked");
                if(_currentPack.phraseList.Count > 0)
                {
                    if (_packObj.Find("BlueSelectionPanel").GetChild (0).gameObject.activeSelf) 
                    {
                        Debug.Log ("BlueChild already Active");
                        _packObj.Find("BlueSelectionPanel").GetChild (0).gameObject.SetActive (false);
                        phrasePacksToMix.Remove (_currentPack);
                    } 
                    else 
                    {
                        Debug.Log ("Activate BlueChild");
                        _packObj.Find("BlueSelectionPanel").GetChild (0).gameObject.SetActive (true);
                        phrasePacksToMix.Add (_currentPack);
                    }
                }
                else
                {
                    Services.GetInstance().appManger.showToastOnUiThread("pack is empty","Message");
                }

            }
            else
            {
                Debug.Log("Phrase pack is locked");
                if (Services.GetInstance().GetAppClientSevices().IsConectedToInternet())
                {
                    // The price label is used as the availability flag. "NA" means there is no
                    // store product for this platform.
                    if (!_packObj.transform.Find("PriceText").GetComponent<Text>().text.Equals("NA"))
                    {
                        packToBuy = _currentPack;
                        packToBuyObj = _packObj.gameObject;

                        uiManager.ActivePanelByNameOnPreviousPanel("InappPopupUI");

                        transform.parent.Find("InappPopupUI").GetComponent<InappPopupUI>().SetPopup(_currentPack);
                        // Registers the unlock callback each time the popup opens. The pack it
                        // unlocks is whichever pack was stored in packToBuy last.
                        Services.GetInstance().GetDataFileSevices().SetUnlockPhrasePackByBuyingCallBack(PackBuySuccessCall);
                        Debug.Log("Phrase buy popup is opening");
                    }
                    else
                    {
                        Services.GetInstance().appManger.showToastOnUiThread("Not available","Message");
                    }
                }
                else
                {
                    Services.GetInstance().appManger.showToastOnUiThread("Please connect to internet","Message");
                }
            }

        }	
        else
        {
            //not Mixed Pack
            if (!_currentPack.isPhrasePackLocked)
            {

                //GET CORRECT PHRASE PACK DATA AND PLAY WITH IT
                if (_currentPack.phraseList.Count > 0)
                {
                    Services.GetInstance().appManger.SetAPlayingPack(_currentPack);
                    uiManager.ActivePanelByNameAndDeletePrevious("TeamSelectionUI");
                }
                else
                {
                    Services.GetInstance().appManger.showToastOnUiThread("This pack appears to be empty","Sorry");
                }
            } 
            else 
            {
                if(Services.GetInstance().GetAppClientSevices().IsConectedToInternet())
                {
                    if (!_packObj.transform.Find("PriceText").GetComponent<Text>().text.Equals("NA"))
                    {
                        packToBuy = _currentPack;
                        packToBuyObj = _packObj.gameObject;

                        uiManager.ActivePanelByNameOnPreviousPanel("InappPopupUI");

                        transform.parent.Find("InappPopupUI").GetComponent<InappPopupUI>().SetPopup(_currentPack);
                        Services.GetInstance().GetDataFileSevices().SetUnlockPhrasePackByBuyingCallBack(PackBuySuccessCall);
                    }
                    else
                    {
                        Services.GetInstance().appManger.showToastOnUiThread("Not available","Message");
                    }
                }
                else
                {
                    Services.GetInstance().appManger.showToastOnUiThread("Please connect to internet","Message");
                }
            }

        }

    }
    /// <summary>
    /// Packs the buy success call.
    /// </summary>
    void PackBuySuccessCall()
    {
        Debug.Log("Phrase bought succesful");
        // The in-memory pack is marked unlocked before the button is redrawn, so the redraw shows
        // unlocked sprites and rewires its click handler.
        packToBuy.isPhrasePackLocked = false;
        UpdatePack(packToBuy, packToBuyObj, true);
    }
    /// <summary>
    /// Sets the grid to mix phrase pack.
    /// </summary>
    void SetGridToMixPhrasePack()
    {
        foreach (Transform child in contentGrid)
        {
            // The lock sprite on each button shows whether the pack is locked: locked packs get
            // the red panel and unlocked packs get the blue one. The checkmark is only turned on,
            // never off, here.
            if (child.Find ("LockSprite").gameObject.activeSelf) 
            {
                child.Find ("RedSelectionPanel").gameObject.SetActive (true);

                if (isPackSelected (child.GetComponent<PackIDContainer> ().phrasePackID))
                {
                    child.Find ("RedSelectionPanel").transform.GetChild (0).gameObject.SetActive (true);
                }
            } 
            else 
            {
                child.Find ("BlueSelectionPanel").gameObject.SetActive (true);
                if (isPackSelected (child.GetComponent<PackIDContainer> ().phrasePackID))
                {
                    child.Find ("BlueSelectionPanel").transform.GetChild (0).gameObject.SetActive (true);
                }
            }
        }
    }
    /// <summary>
    /// Sets the grid to select pack.
    /// </summary>
    void SetGridToSelectPack()
    {
        foreach (Transform child in contentGrid)
        {
            if (child.Find ("LockSprite").gameObject.activeSelf) 
            {
                child.Find ("RedSelectionPanel").gameObject.SetActive (false);
            } 
            else 
            {
                child.Find ("BlueSelectionPanel").gameObject.SetActive (false);
            }
        }
    }
    /// <summary>
    /// Sets the heading text.
    /// </summary>
    /// <param name="_text">Text.</param>
    void SetHeadingText(string _text)
    {
        headingText.text = _text;
        headingShadowText.text = _text;
    }
    /// <summary>
    /// Deletes the page.
    /// </summary>
    /// <param name="_Pageindex">Page index.</param>
    void DeletePage(int _Pageindex, bool _isLefButton)
    {
        // Turns a 1-based page into an inclusive range of pack numbers. For example, page 2 with 8
        // per page covers packs 9 to 16, and the end is clamped to the total pack count.
        int _start = (_Pageindex - 1) * Services.GetInstance().GetDataFileSevices().GetOnePageCount() + 1;
        int _end = _Pageindex * Services.GetInstance().GetDataFileSevices().GetOnePageCount();
        if (_end > Services.GetInstance().GetDataFileSevices().GetPheasePacks().Count)
        {
            _end = Services.GetInstance().GetDataFileSevices().GetPheasePacks().Count;
        }

        // Buttons are moved under a temporary object and destroyed with it, which takes them out
        // of the grid straight away instead of waiting for the end-of-frame destroy.
        GameObject buttonContainer = new GameObject();
        for (int i = _start - 1; i < _end; i++)
        {
            if (!_isLefButton)
            {
                // A right move drops the oldest page from the front of the grid. A left move drops
                // the page after the first eight children, which assumes eight visible buttons
                // come before it.
                packGrid.GetChild(0).SetParent(buttonContainer.transform);
            }
            else
            {
                packGrid.GetChild(8).SetParent(buttonContainer.transform);
            }
        }
        Destroy(buttonContainer);
    }
    /// <summary>
    /// Determines whether this instance is pack selected the specified packID.
    /// </summary>
    /// <returns><c>true</c> if this instance is pack selected the specified packID; otherwise, <c>false</c>.</returns>
    /// <param name="packID">Pack I.</param>
    bool isPackSelected(int packID)
    {
        return phrasePacksToMix.Exists(x => x.phrasePackID == packID);
    }

    /* *****************
    **
    **BUTTON CALLS
    **
    **  *******************
    */

    //BACK BUTTON pRESSED
    /// <summary>
    /// The back button change list.
    /// </summary>
    public void BackButtonIsPressed()
    {
        if (isMisPhrasePackScreen)
        {
            SoundManager.GetInstance().PlayButtonSound();
            isMisPhrasePackScreen = false;
            isMixPackPressed = false;

            nextButtonObj.SetActive(false);
            mixPhrasePackButton.SetActive(true);
            SetHeadingText("Select Pack");
            SetGridToSelectPack();
        }
        else
        {
            uiManager.BackButtonCall();
        }
    }

    //LEFT BUTTON PRESSED
    /// <summary>
    /// The left button change list.
    /// </summary>
    public void LeftButtonIsPressed()
    {
        Debug.Log("LeftButtonIsPressed");
        // buttonIsPressed is set here and cleared in AfterLeftButtonPressed or
        // AfterRightButtonPressed when the move ends, so a press waits for the move before it.
        if (!buttonIsPressed && previousPageCount > 0)
        {
            buttonIsPressed = true;
            // Flipping paging direction moves the grid by its full width and swaps its pivot to
            // the right edge, so the content grows leftward. Width is computed over two rows, for
            // example 9 children give 5 columns.
            if (rightButtonClicked)
            {
                rightButtonClicked = false;
                gridLayoutGroup = packGrid.GetComponent<GridLayoutGroup>();
                contentChildCount = packGrid.childCount;
                contentSize = gridLayoutGroup.cellSize.x * Mathf.CeilToInt(contentChildCount / 2f) + gridLayoutGroup.spacing.x * (Mathf.CeilToInt(contentChildCount / 2f) - 1) + gridLayoutGroup.padding.right + gridLayoutGroup.padding.left;
                packGrid.GetComponent<RectTransform>().anchoredPosition = new Vector2(packGrid.GetComponent<RectTransform>().anchoredPosition.x + contentSize, packGrid.GetComponent<RectTransform>().anchoredPosition.y);
                packGrid.GetComponent<RectTransform>().pivot = new Vector2(1f, 0.5f);
                packScrollView.GetComponent<UISwipeManager>().CalculatePositions();

            }
            // The loaded page is only stored here; no buttons are spawned for it in this method.
            phrasePacks = Services.GetInstance().GetDataFileSevices().GetPhrasePacksPage(previousPageCount);

            previousPageCount--;
            nextPageCount--;
            packScrollView.GetComponent<UISwipeManager>().LeftButtonIsPressed();
        }

        if (isMixPackPressed) {
            SetGridToMixPhrasePack ();
        }
    }
    /// <summary>
    /// The after left button changori.
    /// </summary>
    public void AfterLeftButtonPressed()
    {
        buttonIsPressed = false;
    }

    //RIGHT BUTTON PRESSED
    /// <summary>
    /// The right button change list.
    /// </summary>
    public void RightButtonIsPressed()
    {
        Debug.Log("RightButtonIsPressed");
        // Unlike the left side, this bound comes from the data service page total rather than
        // pagesCount.
        if (!buttonIsPressed && nextPageCount <= Services.GetInstance().GetDataFileSevices().GetTotalPackPages())
        {
            buttonIsPressed = true;
            // Mirrors the left move: it shifts the grid back by its width and puts the pivot on
            // the left edge.
            if (!rightButtonClicked)
            {
                rightButtonClicked = true;
                gridLayoutGroup = packGrid.GetComponent<GridLayoutGroup>();
                contentChildCount = packGrid.childCount;
                contentSize = gridLayoutGroup.cellSize.x * Mathf.CeilToInt(contentChildCount / 2f) + gridLayoutGroup.spacing.x * (Mathf.CeilToInt(contentChildCount / 2f) - 1) + gridLayoutGroup.padding.right + gridLayoutGroup.padding.left;
                packGrid.GetComponent<RectTransform>().anchoredPosition = new Vector2(packGrid.GetComponent<RectTransform>().anchoredPosition.x - contentSize, packGrid.GetComponent<RectTransform>().anchoredPosition.y);
                packGrid.GetComponent<RectTransform>().pivot = new Vector2(0f, 0.5f);
                packScrollView.GetComponent<UISwipeManager>().CalculatePositions();
            }
            phrasePacks = Services.GetInstance().GetDataFileSevices().GetPhrasePacksPage(nextPageCount);
            nextPageCount++;
            previousPageCount++;
            packScrollView.GetComponent<UISwipeManager>().RightButtonIsPressed();
        }

        if (isMixPackPressed) {
            SetGridToMixPhrasePack ();
        }
    }

    /// <summary>
    /// The after right button changori.
    /// </summary>
    public void AfterRightButtonPressed()
    {
        buttonIsPressed = false;
    }

    //NEXT BUTTON IS PRESSED
    /// <summary>
    /// The next button change list.
    /// </summary>
    public void NextButtonIsPressed()
    {
        // A mix needs at least two packs; a single selection gets the same prompt as having none.
        if (phrasePacksToMix.Count > 1)
        {
            Services.GetInstance().appManger.MixPrasePacks(phrasePacksToMix);
            uiManager.ActivePanelByNameAndDeletePrevious("TeamSelectionUI");
        }
        else
        {
            Services.GetInstance().appManger.showToastOnUiThread("Please select packs to mix","Message");
        }
    }

    //MIX PHRASE PACK IS pRESSED
    /// <summary>
    /// The mix pack button change list.
    /// </summary>
    public void MixPackButtonIsPressed()
    {
        isMixPackPressed = true;
        isMisPhrasePackScreen = true;
        nextButtonObj.SetActive(true);
        mixPhrasePackButton.SetActive(false);
        SetHeadingText("Mix Phrase Packs");
        SetGridToMixPhrasePack();
    }
}
