/*
 * On Android, requests the external-storage read permission at startup if either storage
 * permission is missing, and only after read is granted does it request write, so the two dialogs
 * appear one after another. Each callback reports its result as a toast through Services. The
 * gallery action uses the same check and stops early until both permissions are held.
 */
using UnityEngine;

/// <summary>
/// Example usage for the AndroidPermissionsManager.
/// </summary>

public class AndroidPermissionsUsageExample : MonoBehaviour
{

    private const string STORAGE_PERMISSION = "android.permission.READ_EXTERNAL_STORAGE";
    private const string WRITE_PERMISSION = "android.permission.WRITE_EXTERNAL_STORAGE";

    void Start()
    {
        // Requests run only when the check fails, so a device that already holds both permissions
        // sees no dialog.
        if (!CheckPermissions())
        {
            OnGrantButtonPress();

        }
    }

    /// <summary>
    /// Example Action to open device gallery. Requires STORAGE permission first
    /// </summary>
    public void OnBrowseGalleryButtonPress()
    {
        if (!CheckPermissions())
        {
            Debug.LogWarning("Missing permission to browse device gallery, please grant the permission first");
            return;
        }

        Debug.Log("Browsing Gallery...");
    }

    /// <summary>
    /// Checks the needed permissions for this script
    /// </summary>
    bool CheckPermissions()
    {
        // Off Android the check always passes, so Start never requests anything and the gallery
        // action is never blocked.
        if (Application.platform != RuntimePlatform.Android) return true;

        // Both permissions must be granted; if either is denied, the gallery action stays blocked.
        return (AndroidPermissionsManager.IsPermissionGranted(STORAGE_PERMISSION) && AndroidPermissionsManager.IsPermissionGranted(WRITE_PERMISSION));
    }

    /// <summary>
    /// Uses the AndroidPermissionManager to request for permissions.
    /// </summary>
    public void OnGrantButtonPress()
    {
        Services.GetInstance().appManger.showToastOnUiThread("OnGrantButtonPress Called", "Message");
        // Only read is requested here; write is requested from the grant callback, so it never
        // comes up while read is still denied.
        AndroidPermissionsManager.RequestPermission(new[] { STORAGE_PERMISSION }, new AndroidPermissionCallback(
         grantedPermission => {
             Services.GetInstance().appManger.showToastOnUiThread("Permission Granted", "Message");
             GrantWritePermission();
             },
         deniedPermission => {
             Services.GetInstance().appManger.showToastOnUiThread("Permission Denied", "Message");
         }));

    }
    void GrantWritePermission()
    {
        AndroidPermissionsManager.RequestPermission(new[] { WRITE_PERMISSION }, new AndroidPermissionCallback(
         grantedPermission => {
             Services.GetInstance().appManger.showToastOnUiThread("Permission Granted", "Message");
             
         },
         deniedPermission => {
             Services.GetInstance().appManger.showToastOnUiThread("Permission Denied", "Message");
             
         }));


    }


}
