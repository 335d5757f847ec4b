// Stand-in for the Twitter kit's sign-in: it signs in a stand-in user.
using System;

namespace TwitterKit.Unity
{
    public class TwitterSession
    {
        public string userName;
    }

    public class ApiError
    {
        public string message;
    }

    public static class Twitter
    {
        public static void LogIn(Action<TwitterSession> successCallback, Action<ApiError> failureCallback)
        {
            successCallback(new TwitterSession { userName = "player" });
        }
    }
}
