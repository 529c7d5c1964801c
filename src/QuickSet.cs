/*
 * Holds the quick-set slots and turns their chosen products into a built scene. QuickSetGo copies
 * every slot's chanpin into DealWithTheQuickSet, then waits for its QuickSetScene coroutine to
 * finish. ChangeItem fills one slot from a picked UIItem and rebuilds. ReChoose deletes each
 * slot's choice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuickSet : MonoBehaviour
{

     public QuickSetItem[] items;
     private static QuickSet _Self;
     public static QuickSet Self  {
          get {
               // The instance is found on first use and cached; if none exists, an error is logged
               // and null is returned.
               if (!_Self) {
                    _Self = FindObjectOfType<QuickSet> ();
                    if (!_Self) {
                         Debug.LogError ("No QuickSet");
                    }
               }
               return _Self;
          }
     }


     public IEnumerator QuickSetGo (string type)
     {
          // A new array, sized to the slot count, replaces the previous one, so slot i always maps
          // to index i.
          DealWithTheQuickSet.Self.chanPins = new OneChanPin[items.Length];

          for (int i = 0; i < items.Length; i++) {
               DealWithTheQuickSet.Self.chanPins[i] = items[i].chanpin;
          }
          // Yielding the nested enumerator makes the caller's coroutine wait until the scene build
          // has finished.
          yield return DealWithTheQuickSet.Self.QuickSetScene (new Color (0, 0, 0), type);
     }

     public void ReChoose ()
     {
          for (int i = 0; i < items.Length; i++) {

               items[i].Delete ();
          }
     }

     public IEnumerator ChangeItem (UIItem _item, QuickSetItem _setItem)
     {
          if (CanvasDesign.Instance.panelZhiNengSheJi) {
               // The smart-design panel's preview texture is only updated when that panel exists.
               CanvasDesign.Instance.panelZhiNengSheJi.texSelect._defaultTexture = _item.texture.mainTexture;
          }
          _setItem.texture._defaultTexture = _item.texture.mainTexture;
          _setItem.label.text = _item.label.text;

          _setItem.chanpin = _item.chanPin;

          // The slot's GameObject name is passed as the build type.
          yield return QuickSetGo (_setItem.name);
     }

}
