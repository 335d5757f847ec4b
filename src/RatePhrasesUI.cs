using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Lists the phrases used in a round so the player can rate each one, and sends the ratings on
/// submit.
/// </summary>
public class RatePhrasesUI : MonoBehaviour 
{
    /// <summary>
    /// The rate A phrase object.
    /// </summary>
    public GameObject rateAPhraseObj;
    /// <summary>
    /// The phrase grid.
    /// </summary>
    public Transform phraseGrid;

    /// <summary>
    /// The disactive star.
    /// </summary>
    private Sprite disactiveStar;
    /// <summary>
    /// The activei star.
    /// </summary>
    private Sprite activeiStar;
    /// <summary>
    /// The UI manager.
    /// </summary>
    private UIManager uiManager;
    /// <summary>
    /// The phrase list.
    /// </summary>
    private List<Phrase> phraseList = new List<Phrase>();

    void OnEnable()
    {
        SetSprites();
        // Sprites are loaded first because each row receives them while being filled in.
        SetRatePhraseObj();
    }

    void Start ()
    {
        uiManager = transform.parent.GetComponent<UIManager>();
    }



    /// <summary>
    /// Sets the sprites.
    /// </summary>
    void SetSprites()
    {
        disactiveStar = Services.GetInstance().appManger.loadSprite("Sprites/EmptyStar");
        activeiStar = Services.GetInstance().appManger.loadSprite("Sprites/FullStar");
    }

    /// <summary>
    /// Sets the rate phrase object.
    /// </summary>
    void SetRatePhraseObj()
    {
        // The template row is reused for the first phrase and copies are added for the rest.
        // Copies from an earlier enable are removed first.
        foreach (Transform child in phraseGrid)
        {
            if (child != rateAPhraseObj.transform)
            {
                Destroy(child.gameObject);
            }
        }
        phraseList = Services.GetInstance().appManger.GetUsedPhrases();
        int _size = phraseList.Count;
        for (int i = 0; i < _size; i++)
        {
            // With no used phrases, the template keeps whatever it showed before.
            if (i == 0)
            {
                ResetPhraseObj(rateAPhraseObj.transform, phraseList[i]);
            }
            else
            {
                GameObject obj = Instantiate(rateAPhraseObj);
                obj.transform.SetParent(phraseGrid);
                obj.transform.localScale = Vector3.one;
                ResetPhraseObj(obj.transform, phraseList[i]);
            }
        }
    }
    /// <summary>
    /// Resets the phrase object.
    /// </summary>
    /// <param name="_phraseTrans">Phrase trans.</param>
    /// <param name="_phrase">Phrase.</param>
    public void ResetPhraseObj(Transform _phraseTrans, Phrase _phrase)
    {
        _phraseTrans.Find("PhraseText").GetComponent<Text>().text = _phrase.phraseText;
        _phraseTrans.GetComponent<RatePhraseUI>().SetSpritesAndPhrase(disactiveStar, activeiStar, _phrase);
    }


    /// <summary>
    /// The back button change list.
    /// </summary>
    public void BackButtonIsPressed()
    {
        uiManager.BackButtonCall();
    }
    /// <summary>
    /// The submit button change list.
    /// </summary>
    public void SubmitButtonIspressed()
    {
        
        List<PhraseRate> phraseRates = new List<PhraseRate>();
        foreach (Phrase phrase in phraseList)
        {
            PhraseRate phraseRate = new PhraseRate();
            phraseRate.id = phrase.phraseID;
            // The rating is cast to int, which truncates any fractional value.
            phraseRate.rating = (int)phrase.phraseRating;
            phraseRates.Add(phraseRate);
            Debug.Log("phraseRats count = " + phraseRates.Count);
        }
        Services.GetInstance().GetDataFileSevices().RatePhases(phraseRates);
        // Turns off the rate button on the game over screen so the same round cannot be submitted
        // twice from there.
        transform.parent.Find("GameOverUI").GetComponent<GameOverUI>().DisactiveRatePhraseButton();

        uiManager.BackButtonCall();
    }
}
