/// <summary>
/// A suggested phrase, posted as JSON to the server's phrases path.
/// </summary>
[System.Serializable]
public class PhraseSubmission
{
    public string emailAddress;
    public string customerName;
    public string phraseText;
    public bool creditRequired;
    public string creditNameLocation;
    public string phraseCategory;
}
