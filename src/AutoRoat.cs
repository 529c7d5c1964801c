/*
 * Each frame, tilts the object 90° on X and sets its yaw 180° from the main camera's.
 */
using UnityEngine;

/// <summary>
/// 跟随主相机朝向旋转
/// </summary>
public class AutoRoat : MonoBehaviour {

	void Update () {
        if (Camera.main == null)
        {
            return;
        }
        transform.localEulerAngles = new Vector3(90, Camera.main.transform.localEulerAngles.y - 180, 0);
    }
}
