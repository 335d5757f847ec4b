/*
 * Serializable set of six phrase categories, the last named none.
 */
using UnityEngine;

[System.Serializable]
public enum SubmitPhraseCategories

{
    FamilyFriendly,
    NSFW,
    Bible,
    ThrowdownChallenge,
    Other,
    none,
}
