/*
 * Fills the preset team slots with the playing teams from the app manager and lets each team be
 * renamed. Start numbers each used slot, sets its name and wires its change-name button. The
 * button remembers that slot's name Text and team colour, then opens EditNameUI over this panel.
 * EditNameUI later calls ChangePlayerName, which writes the new name to the remembered Text and to
 * the app manager by colour.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class TeamAssignmentUI : MonoBehaviour
{
    private UIManager uiManager;
    public List<GameObject> temasObjs;
    private Text nemeTextToUpdate;
    private TeamColor teamColorToChangeName;
    private void OnEnable()
    {
        
    }
    // Start is called before the first frame update
    void Start()
    {
        uiManager = transform.parent.GetComponent<UIManager>();
        SetTeamsObject();
    }

    private void SetNameTextToUpdate(Text _text, TeamColor _teamColor)
    {
        Debug.Log( "_teamColor = " + _teamColor);
        nemeTextToUpdate = _text;
        teamColorToChangeName = _teamColor;
        // Opened over this panel, so this panel stays alive and the remembered Text can still be
        // written when the name comes back.
        uiManager.ActivePanelByNameOnPreviousPanel("EditNameUI");
    }

    private void SetTeamsObject()
    {
        List<Team> listOfTeams = Services.GetInstance().appManger.GetPalyingTeams();
        for(int index = 0; index < temasObjs.Count; index++)
        {
            GameObject _teamObj = temasObjs[index];
            // Slots beyond the team count are not touched; their active state stays as it is in
            // the prefab.
            if (index < listOfTeams.Count)
            {
                _teamObj.SetActive(true);
                Transform _teamTransfomr = _teamObj.transform;
                _teamTransfomr.Find("BG").Find("TeamText").GetComponent<Text>().text = "TEAM " + (index + 1);
                _teamTransfomr.Find("BG").Find("TeamNameText").GetComponent<Text>().text = listOfTeams[index].teamName;
                // Both the colour and the transform are locals declared inside the loop, so each
                // button's lambda keeps its own team rather than the last one.
                TeamColor _teamColor = listOfTeams[index].teamColor;
                Debug.Log("_teamColor = " + _teamColor);
                // Clearing first keeps a rerun of this method from stacking a second handler on
                // the same button.
                _teamTransfomr.Find("BG").Find("ChangeNameButton").GetComponent<Button>().onClick.RemoveAllListeners();
                _teamTransfomr.Find("BG").Find("ChangeNameButton").GetComponent<Button>().onClick.AddListener(() => { SetNameTextToUpdate(_teamTransfomr.Find("BG").Find("TeamNameText").GetComponent<Text>(), _teamColor); });
            }
        }
    }

    public void BackButtonIsPressed()
    {
        uiManager.BackButtonCall();
    }

    public void NextButtonIsPressed()
    {
        uiManager.ActivePanelByNameAndDeletePrevious("GamePlayUI");
    }

    public void ChangePlayerName(string _name)
    {
        // A null or empty name leaves both the label and the stored team name unchanged.
        if (string.IsNullOrEmpty(_name) == false)
        {
            nemeTextToUpdate.text = _name;
            Services.GetInstance().appManger.ChangeTheNameOfTeam(_name, teamColorToChangeName);
        }
    }
}
