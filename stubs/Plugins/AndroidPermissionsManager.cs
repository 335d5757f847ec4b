// Stand-in for the phone's permission prompt: it grants what is asked, as a user tapping Allow,
// and keeps it for the run.
using System;
using System.Collections.Generic;

public class AndroidPermissionCallback
{
    internal Action<string> onGranted;

    public AndroidPermissionCallback(Action<string> onGrantedCallback, Action<string> onDeniedCallback)
    {
        onGranted = onGrantedCallback;
    }
}

public static class AndroidPermissionsManager
{
    public static readonly HashSet<string> grantedPermissions = new HashSet<string>();

    public static bool IsPermissionGranted(string permissionName)
    {
        return grantedPermissions.Contains(permissionName);
    }

    public static void RequestPermission(string[] permissionNames, AndroidPermissionCallback callback)
    {
        foreach (string permissionName in permissionNames)
        {
            grantedPermissions.Add(permissionName);
            callback.onGranted(permissionName);
        }
    }
}
