/*
 * Passes game-over button presses on to the GameOverUI found on the same object in Start. Each
 * handler plays the button sound before calling share, home or rate phrase.
 */
using UnityEngine;

public class GameOverButtonCalls : MonoBehaviour
{
    GameOverUI gameOverUI;

    // Start is called before the first frame update
    void Start()
    {
        gameOverUI = GetComponent<GameOverUI>();
    }

    public void ShareOnFacebookButtonCall()
    {
        SoundManager.GetInstance().PlayButtonSound();
        gameOverUI.ShareOnFacebook();
    }

    public void ShareOnTwiiterButtonCall()
    {
        SoundManager.GetInstance().PlayButtonSound();
        gameOverUI.ShareOnTwitter();
    }

    public void HomeButtonCall()
    {
        SoundManager.GetInstance().PlayButtonSound();
        gameOverUI.HomeButtonIsPreaased();
    }

    public void RatePhraseButtonCall()
    {
        SoundManager.GetInstance().PlayButtonSound();
        gameOverUI.RatePhraseIsPreaased();
    }




}
