/*
 * A button handler: on click it looks up a list from AllDats using the ids on the same object's
 * OneGetDatsButton, then passes that list to UIView along with this component's type, background
 * and colour settings.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorClass : MonoBehaviour {
     public ObjectData.MeshType type;
     public ObjectData.ColorClass cc;
     public ObjectData.BGClass bgClass;
     // Use this for initialization
     void Start () {

          Button btn = GetComponent<Button>();
          // The click listener is only added when a Button sits on the same GameObject.
          if(btn){
               btn.onClick.AddListener(OnClick);
          }
     }
     
     void OnClick(){

          OneGetDatsButton data = GetComponent<OneGetDatsButton>();
          Debug.Log(data.oneId+"\t"+data.twoId+data.key+data.smallKey);
          AllDats.Self.GetMoXingLieBiaoi(data.oneId, data.twoId, (l)=>{

               
               UIView.Self.InitObjTypeByColor(type, bgClass, cc ,l);
          
          
          });
     }

}
