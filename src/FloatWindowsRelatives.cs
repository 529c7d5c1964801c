/*
 * Makes the floating windows exclusive: enabling one puts it back at its start position and
 * deactivates every other window listed in FloatWindows.
 */
using UnityEngine;

public class FloatWindowsRelatives : MonoBehaviour{


    private Vector3 thisPosition;

    void Awake(){

        // The position is captured once, so any later movement is undone each time the window is
        // enabled.
        thisPosition = transform.position;
    }

    void OnEnable(){

        transform.position = thisPosition;
        for(int i=0;i<FloatWindows.Self.allFloatWindows.Length;i++){

            if(FloatWindows.Self.allFloatWindows[i]!=gameObject){
                FloatWindows.Self.allFloatWindows[i].SetActive(false);
                
                    
            }
        }
    }

}
