using System.Collections.Generic;

/// <summary>
/// One pack from the server; its two in-app IDs name its store product, and a purchase clears
/// isPhrasePackLocked.
/// </summary>
[System.Serializable]
public class PhrasePack
{
    public int phrasePackID;
    public string phrasePackName;
    public int phrasePackAgeLimit;
    public string phrasePackIcon;
    public string phrasePackInAppIDAndroid;
    public string phrasePackInAppIDIOS;
    public bool isPhrasePackLocked;
    public int created_at;
    public int updated_at;
    public List<Phrase> phraseList = new List<Phrase>();
}
