/*
 * Gives other scripts static access to the scene's list of floating windows.
 */
using UnityEngine;

public class FloatWindows : MonoBehaviour{

    public static FloatWindows Self;

    public GameObject[] allFloatWindows;

    void Awake(){
        Self = this;
    }
}
