/*
 * Manages the design screen's top bar and quick-set entry. It holds the static lists of placed
 * objects and types, positions the table by GameRecordData.mode, and chooses the scene type from a
 * name. Start consumes a pending file-open request once. OneClickQuickSet either asks before
 * re-editing or wipes the scene and shows quick-set; the re-edit path keeps the slot choices and
 * rebuilds from them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using XLua;
using LitJson;
using UnityEngine.Video;
using TMPro;



public class TopUI : MonoBehaviour
{
     private static TopUI _Self;
     /// <summary>
     /// Like QuickSet.Self, the instance is found and cached on first use, and null is returned
     /// with an error log if none exists.
     /// </summary>
     public static TopUI Self  {
          get {
               if (!_Self) {
                    _Self = FindObjectOfType<TopUI> ();
                    if (!_Self) {
                         Debug.LogError ("NO TopUi");
                    }
               }
               return _Self;
          }
     }
     /// <summary>
     /// These are static and are created afresh in each Start, so every instance shares one list
     /// and a new scene replaces the old one.
     /// </summary>
     public static List<GameObject> allGameObjects;
     public static List<ObjectData.MeshType> types;

     public bool ifTopView;
     public GameObject go_quickset;
     [Header ("是智能设计")]
     public bool isQuickSet;
     public GameObject go_bottom;
     public SceneT sceneType;
     public GameObject go_table;

     public PanelJiaZai PanelJiaZai;

     void Awake ()
     {
          ResetMode ();
     }



     public void Start ()
     {
          // DeleteAllUI.OnYes and OneClickQuickSet read allGameObjects, so they rely on Start
          // having run first.
          allGameObjects = new List<GameObject> ();
          types = new List<ObjectData.MeshType> ();
          ObjManager.Instance ().bRepace = false;
          try {
               string s = GameRecordData.Self.filePath;
               // A path of at most one character, or an unset flag, means there is no file to
               // load. If filePath is null, its Length throws, and the catch logs that.
               if (s.Length > 1 && GameRecordData.Self.ifOpenFile) {
                    Debug.Log (s);
                    PanelJiaZai.gameObject.SetActive (true);
               }
          } catch (Exception e) {

               Debug.LogError (e);
          }
          // These run even after an exception, so a pending open request is consumed exactly once.
          GameRecordData.Self.filePath = string.Empty;
          GameRecordData.Self.fileSltPath = string.Empty;
          GameRecordData.Self.ifOpenFile = false;
     }

     /// <summary>
     /// 设置场景模型
     /// </summary>
     /// <param name="name">Name.</param>
     public static void SetSceneType (string name)
     {
          // The checks run in order, so a name containing both "huwai" and "default" becomes
          // BlackScene. Matching is case-sensitive beyond the two spellings listed, so "DEFAULT"
          // falls through to ShiNeiScene.
          if (name.Contains ("default") || name.Contains ("Default")) {
               Self.sceneType = SceneT.BlackScene;
          } else if (name.Contains ("huwai")) {
               Self.sceneType = SceneT.HuWaiScene;
          } else if (name.Contains ("zidingyi") || name.Contains ("自定义")) {
               Self.sceneType = SceneT.ZiDingYi;
          } else {
               Self.sceneType = SceneT.ShiNeiScene;
          }
     }




     /// <summary>
     /// 根据模式重置桌子位置
     /// </summary>
     public void ResetMode ()
     {
          // For example, mode 0 puts the table at x = -626; any other mode puts it at x = -585.
          go_table.transform.localPosition = GameRecordData.Self.mode == 0 ? new Vector3 (-626, 500, 0) : new Vector3 (-585, 500, 0);
     }

     /// <summary>
     /// 一键智能设计按钮
     /// </summary>
     public void OneClickQuickSet ()
     {
          // An empty scene skips the prompt and goes straight to a full wipe; otherwise OnReEdit
          // is passed to the dialog as its callback.
          if (allGameObjects.Count > 0) {
               CanvasSpaceOverlay.Instance.panelSelectDown.OnShow ("是否重新编辑?", CanvasDesign.Instance.IsVipFunction, OnReEdit, "保存并重新编辑", "重新编辑", false);
          } else {

               OnDontSaveWhenQuick ();
          }
     }

     public void OnDontSaveWhenQuick ()
     {
          go_bottom.SetActive (false);
          go_quickset.SetActive (true);
          // This wipes the slots, undo history and object list, and resets the camera before
          // quick-set is used.
          DeleteAllUI.Self.OnYes ();

          if (ifTopView) {

               ifTopView = false;
          }
     }

     void OnReEdit ()
     {
          StartCoroutine (OnReEdit1 ());
     }


     /// <summary>
     /// Unlike OnDontSaveWhenQuick, this keeps the slot choices and rebuilds the scene from them.
     /// </summary>
     private IEnumerator OnReEdit1 ()
     {


          go_bottom.SetActive (false);
          go_quickset.SetActive (true);
          RecallManager.GetInstance ().Clear ();
          allGameObjects.Clear ();
          if (QuickSet.Self) {

               QuickSetItem[] items = QuickSet.Self.items;
               foreach (QuickSetItem item in items) {
                    // Slots with no product, or a product with no ChanPinRemark, are skipped.
                    if (item.chanpin != null && item.chanpin.ChanPinRemark != null) {
                         Debug.Log (item.name);

                         // The slots are rebuilt one after another, each waiting for the previous
                         // build to finish.
                         yield return DealWithTheQuickSet.Self.QuickSetScene (new Color (0, 0, 0), item.name);
                    }
               }
               // The camera is only reset when a QuickSet exists, and only after every slot has
               // been built.
               Camera.main.transform.position = new Vector3 (0, 6, 0);
               Camera.main.transform.eulerAngles = new Vector3 (0, 180, 0);
          }

     }






     public void SetViewMode ()
     {
          ifTopView = false;
     }

}
