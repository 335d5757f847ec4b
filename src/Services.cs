using UnityEngine;

/// <summary>
/// The one holder of the game's services. GetInstance creates it on first call, on an object kept
/// over scene loads.
/// </summary>
public class Services : MonoBehaviour
{
    private static Services instance;

    public AppManager appManger;
    private DataFileServices dataFileServices;
    private AppClientServices appClientServices;
    private UserServices userServices;
    private IAPServices iapServices;
    private SocialMediaServices socialMediaServices;

    public static Services GetInstance()
    {
        if (instance == null)
        {
            GameObject servicesObj = new GameObject("Services");
            DontDestroyOnLoad(servicesObj);
            instance = servicesObj.AddComponent<Services>();
            instance.appManger = servicesObj.AddComponent<AppManager>();
            // UserServices reads the data file service in its OnEnable, so that one comes first.
            instance.dataFileServices = servicesObj.AddComponent<DataFileServices>();
            instance.appClientServices = servicesObj.AddComponent<AppClientServices>();
            instance.userServices = servicesObj.AddComponent<UserServices>();
            instance.iapServices = servicesObj.AddComponent<IAPServices>();
            instance.socialMediaServices = servicesObj.AddComponent<SocialMediaServices>();
        }
        return instance;
    }

    public DataFileServices GetDataFileSevices()
    {
        return dataFileServices;
    }

    public AppClientServices GetAppClientSevices()
    {
        return appClientServices;
    }

    public UserServices GetUserServices()
    {
        return userServices;
    }

    public IAPServices GetIAPServices()
    {
        return iapServices;
    }

    public SocialMediaServices GetSocialMediaServices()
    {
        return socialMediaServices;
    }
}
