/*
 * Drives a second, top-down camera that hangs over the spot 4 units ahead of the main camera.
 */
using UnityEngine;


public class MoveTopView : MonoBehaviour{


    public static MoveTopView Self;
    public Camera cam;
    public bool ifFollow ;

    void OnEnable(){

        // For example, a main camera at (0, 6, 0) looking along +z places this camera at (0, 51,
        // 4).
        cam.transform.position = Camera.main.transform.position + new Vector3(0, 45, 0)  +Camera.main.transform.forward*4;
    }


    void Start(){

        Self = this;
    }

    void Update(){

        // While following, this camera keeps its own pitch and yaw and copies only the main
        // camera's roll.
        if(ifFollow){
            Vector3 angle = Camera.main.transform.localEulerAngles;
            cam.transform.localEulerAngles = new Vector3(cam.transform.localEulerAngles.x, cam.transform.localEulerAngles.y, angle.z);

            Vector3 v = Camera.main.transform.position + Camera.main.transform.forward*4;
            // Only x and z track the main camera, so the height set in OnEnable is kept.
            cam.transform.position = new Vector3(v.x, cam.transform.position.y, v.z);
        }
    }


    void OnGUI(){
        // Runs on every GUI event, so the cursor stays visible while this object is active.
        Cursor.visible = true; 
    }

}
