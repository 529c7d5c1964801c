/*
 * On Start, asks Android for runtime permission to write external storage and to use the camera.
 */
using UnityEngine;

public class PermissionsManager : ASingletonObject<PermissionsManager>
{
    public void Start()
    {
        AndroidRuntimePermissions.RequestPermissions(
            "android.permission.WRITE_EXTERNAL_STORAGE",
            "android.permission.CAMERA"
        );
    }
}
