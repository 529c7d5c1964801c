/*
 * Clears the whole design when the user confirms. It empties the quick-set slots, the undo history
 * and the shared TopUI object list, then puts the main camera back at its start pose.
 */
using UnityEngine;

public class DeleteAllUI : MonoBehaviour{

    public static DeleteAllUI Self;

    public GameObject positionset;


    void Start(){

        Self = this;

    }

    public void OnYes(){
        if(QuickSet.Self){
           QuickSet.Self.ReChoose();

        }

        RecallManager.GetInstance().Clear();
        Camera.main.transform.position = new Vector3(0, 6, 0);
        Camera.main.transform.eulerAngles = new Vector3(0, 180, 0);
        TopUI.allGameObjects.Clear();

        // Memory cleanup is skipped when no GameManager instance exists.
        if (ASingletonObject<GameManager>.Instance)
        {
            ASingletonObject<GameManager>.Instance.ImmediatelyCleanMemory();
        }
    }

}
