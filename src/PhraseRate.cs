/// <summary>
/// One rating, sent by phrase id to the server's ratings path.
/// </summary>
[System.Serializable]
public class PhraseRate
{
    public int id;
    public int rating;
}
