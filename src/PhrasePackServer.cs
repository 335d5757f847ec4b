using System.Collections.Generic;

/// <summary>
/// The phrase server's reply: its success flag, and the packs where it sends them.
/// </summary>
[System.Serializable]
public class PhrasePackServer
{
    public bool success;
    public List<PhrasePack> phrasePacks;
}
