using UnityEngine;

/// <summary>
/// The phrase pack that a pack button shows.
/// </summary>
public class PackIDContainer : MonoBehaviour
{
    public int phrasePackID;
}
