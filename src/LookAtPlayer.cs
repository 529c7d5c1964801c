using UnityEngine;

/// <summary>
/// Billboard that turns only around Y toward the scene camera, keeping its own X and Z tilt.
/// </summary>
public class LookAtPlayer : ShowHideObject
{
    Camera cam;
    // Use this for initialization
    void Start()
    {
        cam = ASingletonObject<CanvasSpaceOverlay>.Instance.openScene.mCamera;
    }

    // Update is called once per frame
    void Update()
    {
        // The camera is read once in Start; if it was null then, this object never turns.
        if (cam == null)
        {
            return;
        }

        Vector3 r = transform.eulerAngles;
        transform.LookAt(cam.transform);
        // LookAt points the forward axis at the camera; adding 180 on Y makes the back face it,
        // and the old X and Z angles are put back.
        transform.eulerAngles = new Vector3(r.x, transform.eulerAngles.y + 180, r.z);

    }
}
