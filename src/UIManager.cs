/*
 * Keeps a stack of open panel names and spawns each panel from Resources under Prefabs/UI as a
 * child stretched to fill this object. A panel either replaces the top one or opens over it;
 * hasSpawnOnPrevious records the second case so going back only removes the overlay. Going back
 * otherwise destroys the top panel and respawns the one below. Escape and the panels' back buttons
 * share BackButtonCall, while home and game over clear everything and start a fresh stack.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Names in opening order, with the last entry on top; OnEnable puts MainMenuUI in it and back
    /// never pops the last entry, so it is not empty while this runs.
    /// </summary>
    List<string> panelSequence;
    private GameObject currentObject;
    private const string UI_Prefab_Path = "Prefabs/UI/";
    private bool canTapEscapButton;
    /// <summary>
    /// True only while the top panel was opened over the one below it; a single flag, not one per
    /// panel.
    /// </summary>
    private bool hasSpawnOnPrevious;

    void OnEnable()
    {
        hasSpawnOnPrevious = false;
        canTapEscapButton = true;
        panelSequence = new List<string>();
        ActiveFirstPanel("MainMenuUI");
    }


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && canTapEscapButton == true)
        {
            Debug.Log("back button is pressd");
            // On the game-over screen, escape returns to the main menu instead of stepping back.
            if (panelSequence[panelSequence.Count - 1].Equals("GameOverUI") == false)
            {
                BackButtonCall();
            }
            else
            {
                ActiveHomeUI();
            }

        }
    }

    private void ActiveFirstPanel(string _name)
    {
        SpawnPanalByName(_name);
        panelSequence.Add(_name);
        Debug.Log("this is panelSequence count " + panelSequence.Count);
    }

   public void ActiveHomeUI()
    {
        DeleteMyAllChild();
        this.canTapEscapButton = true;
        panelSequence = new List<string>();
        SpawnPanalByName("MainMenuUI");
        panelSequence.Add("MainMenuUI");
        Debug.Log("this is panelSequence count " + panelSequence.Count);
    }

    private void DeleteMyAllChild()
    {
        // Destroy waits until the end of the frame, so the children are first moved under a
        // temporary object to empty this transform at once; the panel spawned next is then the
        // only child. Each move shifts the rest down, which is why index 0 is taken every time.
        GameObject temp = new GameObject();
        int children = transform.childCount;
        for (int index = 0; index < children; index++)
        {
            transform.GetChild(0).SetParent(temp.transform);
        }
        Destroy(temp);
    }

    public void ActiveGameOveUI()
    {
        DeleteMyAllChild();
        panelSequence = new List<string>();
        SpawnPanalByName("GameOverUI");
        panelSequence.Add("GameOverUI");
        Debug.Log("this is panelSequence count " + panelSequence.Count);
    }

    private void SpawnPanalByName(string _name)
    {
        // The prefab must exist at, for example, Prefabs/UI/MainMenuUI and have a RectTransform.
        GameObject UIobject = Instantiate(Resources.Load(UI_Prefab_Path + _name)) as GameObject;
        // Renamed to the plain name so transform.Find("GamePlayUI") in BackButtonCall can locate
        // it.
        UIobject.name = _name;
        UIobject.transform.SetParent(transform);
        UIobject.transform.localScale = Vector3.one;
        RectTransform _rectTransform = UIobject.GetComponent<RectTransform>();
        _rectTransform.anchoredPosition = Vector3.zero;
        // Full-stretch anchors make the panel follow its parent's size; offsetMin of one leaves a
        // one-unit inset at the left and bottom.
        _rectTransform.anchorMin = Vector2.zero;
        _rectTransform.anchorMax = Vector2.one;
        _rectTransform.offsetMax = Vector2.zero;
        _rectTransform.offsetMin = Vector2.one;
        currentObject = UIobject;
    }

    private void DeleteCurrentPanel()
    {
        if(transform.childCount == 0)
        {
            Debug.Log("there is nothing To delete");
            return;
        }
        // Spawned panels are appended as the last child, so this removes the most recently opened
        // one.
        Destroy(transform.GetChild(transform.childCount - 1).gameObject);
    }

    private void DeleteForSequence()
    {
        if (panelSequence.Count > 0)
        {
            panelSequence.Remove(panelSequence[panelSequence.Count - 1]);
        }
    }

    public void ActivePanelByNameOnPreviousPanel(string _name)
    {
        hasSpawnOnPrevious = true;
        SpawnPanalByName(_name);
        panelSequence.Add(_name);
    }

    public void ActivePanelByNameAndDeletePrevious(string _name)
    {
        hasSpawnOnPrevious = false;
        DeleteCurrentPanel();
        SpawnPanalByName(_name);
        panelSequence.Add(_name);
    }

    public void BackButtonCall()
    {
        
        SoundManager.GetInstance().PlayBackButtonSound();
        
        Debug.Log("hasSpawnOnPrevious = "+hasSpawnOnPrevious);
        // Example: with [MainMenuUI, TeamSelectionUI], where the second replaced the first, back
        // destroys TeamSelectionUI, pops it and respawns MainMenuUI. With TeamAssignmentUI then
        // EditNameUI opened over it, back destroys only EditNameUI and clears the flag.
        if (!panelSequence[panelSequence.Count - 1].Equals("GamePlayUI"))
        {
            if (panelSequence.Count > 1)
            {

                DeleteCurrentPanel();
                DeleteForSequence();
                if (hasSpawnOnPrevious == false)
                {
                    SpawnPanalByName(panelSequence[panelSequence.Count - 1]);
                }
                else
                {
                    hasSpawnOnPrevious = false;
                }
            }
            else
            {
                // With only one panel left, back offers the quit popup over it instead of emptying
                // the stack.
                ActivePanelByNameOnPreviousPanel("QuitAppPopupUI");
            }
        }
        else
        {
            // As the cancel button does, the turn's countdown waits while the popup is open.
            transform.Find("GamePlayUI").GetComponent<GamePlay>().PauseGame();
            // The popup is opened over the game, so GamePlayUI stays alive underneath.
            ActivePanelByNameOnPreviousPanel("QuitGamePopupUI");
        }

        Debug.Log("this is panelSequence count " + panelSequence.Count);
    }
}
