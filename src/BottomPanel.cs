/*
 * Each time this panel is enabled, the main camera is moved to a fixed pose at (0, 7, 20), turned
 * 180° about the vertical axis.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class BottomPanel : MonoBehaviour
{
     void OnEnable ()
     {
          Camera.main.transform.position = new Vector3 (0, 7, 20);
          Camera.main.transform.localEulerAngles = new Vector3 (0, 180, 0);
     }
}
