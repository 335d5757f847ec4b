/*
 * Holds the current User and sets its Facebook login flag, showing a confirmation toast for each
 * change.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using Firebase;
using Firebase.Messaging;

public class UserServices : MonoBehaviour
{
    private User user;

    public UserServices()
    {
    }

    private void Awake()
    {
        user = new User();
    }

    private void OnEnable()
    {
        // Unity runs OnEnable after Awake, so the data file service's User replaces the one made
        // in Awake, and it is fetched again on every re-enable.
        user = Services.GetInstance().GetDataFileSevices().GetUser();
    }

    private void Start()
    {
    }

    public User GetUser()
    {
        return user;
    }

    public void LoadService(Action _onLoaded)
    {
        // Runs the callback at once, before LoadService returns.
        _onLoaded();
    }

    public void UpdateUser(User _user)
    {
    }

    public void SetUserFbLoginStatus(bool _status)
    {
        user.isLoginToFb = _status;

        if (_status)
        {
            Services.GetInstance().appManger.showToastOnUiThread("Fb login is successful", "Message");
        }
        else
        {
            Services.GetInstance().appManger.showToastOnUiThread("Fb logout is successful", "Message");
        }
    }
}
