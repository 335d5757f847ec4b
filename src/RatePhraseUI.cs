/*
 * Shows a one-to-five star rating for a Phrase. SetSpritesAndPhrase must run first to supply the
 * off and on star sprites and the phrase being rated. Each star call resets every child of
 * starsObj to the off sprite, lights the first N children in order, and writes N into the phrase's
 * phraseRating.
 */
using UnityEngine;
using UnityEngine.UI;

public class RatePhraseUI : MonoBehaviour
{
    public Transform starsObj;
    private Sprite disactiveStar;
    private Sprite activeiStar;
    private Phrase selectedPhrase;
    private void OnEnable()
    {

    }

    /// <summary>
    /// Every child of starsObj is treated as a star and must carry an Image.
    /// </summary>
    private void disactiveAllStars()
    {
        foreach(Transform _star in starsObj)
        {
            _star.GetComponent<Image>().sprite = disactiveStar;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Only stores the sprites and the phrase; no star is redrawn until one of the star calls runs.
    /// </summary>
    public void SetSpritesAndPhrase(Sprite _disableStar,Sprite _enablrStar, Phrase _phrase)
    {
        this.disactiveStar = _disableStar;
        this.activeiStar = _enablrStar;
        this.selectedPhrase = _phrase;
    }

    public void StarOneCall()
    {
        // Resetting first turns off stars lit by an earlier higher rating; going from four stars
        // to two leaves children 2 and 3 off.
        disactiveAllStars();
        for(int index = 0; index < 1; index++)
        {
            starsObj.GetChild(index).GetComponent<Image>().sprite = activeiStar;
        }
        this.selectedPhrase.phraseRating = 1;
    }

    public void StarTwoCall()
    {
        disactiveAllStars();
        for (int index = 0; index < 2; index++)
        {
            starsObj.GetChild(index).GetComponent<Image>().sprite = activeiStar;
        }
        this.selectedPhrase.phraseRating = 2;
    }

    /// <summary>
    /// Children 0, 1 and 2 get the on sprite and the rating becomes 3, so starsObj needs at least
    /// three children here and five for StarFiveCall.
    /// </summary>
    public void StarThreeCall()
    {
        disactiveAllStars();
        for (int index = 0; index < 3; index++)
        {
            starsObj.GetChild(index).GetComponent<Image>().sprite = activeiStar;
        }
        this.selectedPhrase.phraseRating = 3;
    }

    public void StarFourCall()
    {
        disactiveAllStars();
        for (int index = 0; index < 4; index++)
        {
            starsObj.GetChild(index).GetComponent<Image>().sprite = activeiStar;
        }
        this.selectedPhrase.phraseRating = 4;
    }

    public void StarFiveCall()
    {
        disactiveAllStars();
        for (int index = 0; index < 5; index++)
        {
            starsObj.GetChild(index).GetComponent<Image>().sprite = activeiStar;
        }
        this.selectedPhrase.phraseRating = 5;
    }
}
