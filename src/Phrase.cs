/// <summary>
/// One phrase as the server's JSON gives it; GamePlay adds phrasePoints to both team scores when it
/// is guessed.
/// </summary>
[System.Serializable]
public class Phrase
{
    public int phraseID;
    public string phraseText;
    public string phraseHint;
    public bool isBonusPhrase;
    public int phrasePoints;
    public bool isPassable;
    public string creditName;
    public string creditLocation;
    public string phraseExtraTitle;
    public string phraseExtraDetail;
    public float phraseRating;
}
