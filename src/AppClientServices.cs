/*
 * Counts any network reach as connected; no request is made.
 */
using UnityEngine;

public class AppClientServices : MonoBehaviour
{
    public bool IsConectedToInternet()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }
}
