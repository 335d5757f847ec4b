/// <summary>
/// Holds the Facebook login flag that DataFileServices.GetUser hands out.
/// </summary>
[System.Serializable]
public class User
{
    public bool isLoginToFb;
}
