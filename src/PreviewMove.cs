/*
 * Moves a preview target from four hold-to-move buttons and runs a walkthrough mode. Pointer-down
 * stores the pressed button's GameObject name in str, and pointer-up clears it. Update then turns
 * that name into a per-frame Translate. The walkthrough toggle hides the manual buttons and hands
 * Begin and BackOrigin to SceneEmissionRecord as callbacks. The button label text alone records
 * which mode is active.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class PreviewMove : MonoBehaviour
{
     public Button btnUp;
     public Button btnDown;
     public Button btnLeft;
     public Button bntRight;
     public Transform target;
     public Button btnOrigin;
     public Button btnManYou;
     private string str;
     public int speed;

     public bool isManYouing;

     void Start ()
     {
          btnOrigin.onClick.AddListener (BackOrigin);

          // Each handler stores the button's own name, so movement only happens when the buttons
          // are named exactly "up", "down", "left" and "right".
          btnUp.AddTriggersListener (EventTriggerType.PointerDown,


          delegate (BaseEventData b) {
               str = btnUp.name;

          });
          btnUp.AddTriggersListener (EventTriggerType.PointerUp, (b) => {
                   str = string.Empty;
               });
          btnDown.AddTriggersListener (EventTriggerType.PointerDown,


          delegate (BaseEventData b) {
               str = btnDown.name;
          });
          btnDown.AddTriggersListener (EventTriggerType.PointerUp, (b) => {
                   str = string.Empty;
               });
          btnLeft.AddTriggersListener (EventTriggerType.PointerDown,


          delegate (BaseEventData b) {
               str = btnLeft.name;
          });
          btnLeft.AddTriggersListener (EventTriggerType.PointerUp, (b) => {
                   str = string.Empty;
               });
          bntRight.AddTriggersListener (EventTriggerType.PointerDown,


          delegate (BaseEventData b) {
               str = bntRight.name;
          });
          bntRight.AddTriggersListener (EventTriggerType.PointerUp, (b) => {
                   str = string.Empty;
               });
          btnManYou.onClick.AddListener (OnClickManYou);
     }



     void Update ()
     {

          // When str is null or empty, the default case runs and the target does not move.
          switch (str) {

          case "up":
               // Translate works in the target's local space, and the directions are mirrored:
               // "up" moves along -forward and "left" along +right. With speed 5 and a 0.02 s
               // frame, each frame moves the target 0.1 units.
               target.Translate (-Vector3.forward * Time.deltaTime * speed);
               break;
          case "down":
               target.Translate (Vector3.forward * Time.deltaTime * speed);
               break;
          case "left":
               target.Translate (Vector3.right * Time.deltaTime * speed);
               break;
          case "right":
               target.Translate (Vector3.left * Time.deltaTime * speed);
               break;

          default:
               break;
          }
     }

     public void BackOrigin ()
     {
          // Resetting the label puts the toggle back into its idle state, since OnClickManYou
          // decides the mode by this text.
          btnManYou.GetComponentInChildren<TextMeshProUGUI> ().text = "漫游";
          if (target) {
               // This is the home pose: 18 up and 30 back, pitched down by 30°.
               target.localPosition = new Vector3 (0, 18f, -30);
               target.localEulerAngles = new Vector3 (30, 0, 0);

          }
          allBtns (true);
     }

     public void OnClickManYou ()
     {
          SceneEmissionRecord sceneEmission;
          sceneEmission = FindObjectOfType<SceneEmissionRecord> ();

          // The current label text picks the branch, so isManYouing only mirrors the label and is
          // not read here.
          if (btnManYou.GetComponentInChildren<TextMeshProUGUI> ().text.Equals ("漫游")) {

               btnManYou.GetComponentInChildren<TextMeshProUGUI> ().text = "停止漫游";
               allBtns (false);
               // Begin and BackOrigin are passed as callbacks; when they run is up to
               // SceneEmissionRecord.
               sceneEmission.RecordArea (Begin, BackOrigin);
               isManYouing = true;
          } else {
               btnManYou.GetComponentInChildren<TextMeshProUGUI> ().text = "漫游";
               allBtns (true);
               sceneEmission.StopManYou (0f, BackOrigin);
               isManYouing = false;
          }
     }


     /// <summary>
     /// Shows or hides the origin button and all four direction buttons together; the walkthrough
     /// button is left visible.
     /// </summary>
     void allBtns (bool b)
     {
          btnOrigin.gameObject.SetActive (b);
          btnUp.gameObject.SetActive (b);
          btnDown.gameObject.SetActive (b);
          btnLeft.gameObject.SetActive (b);
          bntRight.gameObject.SetActive (b);
     }


     void Begin ()
     {
          // Puts the target on its parent's origin with zero rotation.
          target.localPosition = Vector3.zero;
          target.localEulerAngles = Vector3.zero;
     }

     /// <summary>
     /// Stops a running walkthrough and a held direction, and restores buttons and home pose so the
     /// preview never reopens stuck in walkthrough mode.
     /// </summary>
     void OnDisable ()
     {
          // The venue may already be gone when the design scene unloads.
          if (btnManYou.GetComponentInChildren<TextMeshProUGUI> ().text.Equals ("停止漫游") && FindObjectOfType<SceneEmissionRecord> ())
               OnClickManYou ();
          // Clearing str ensures a button still held while the object is disabled cannot keep
          // moving the target after it is re-enabled.
          str = string.Empty;
          allBtns (true);
          BackOrigin ();
     }

}
