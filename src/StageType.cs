/*
 * Wires three buttons to model-list requests: each reads oneId and twoId from its own
 * OneGetDatsButton, logs the ids and keys, and passes the callback's list to UIView.Self.InitStage
 * with the matching StageClass value.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageType : MonoBehaviour
{
	public Button btn_Commen;

	public Button btn_Mirror;

	public Button btn_Personality;
     
      private void Start()
    {
        // Listeners are added in Start, so all three button fields must be assigned beforehand, or
        // Start throws on the first null one.
        btn_Commen.onClick.AddListener(InitCommen);
        btn_Mirror.onClick.AddListener(InitMirror);
        btn_Personality.onClick.AddListener(InitPersonality);
    }

    private void InitCommen()
    {
		// The ids come from the button at click time, so changing them after Start affects the
		// next request.
		OneGetDatsButton component = btn_Commen.GetComponent< OneGetDatsButton>(); 
		Debug.Log((component.oneId + "\t" + component.twoId) + component.key + component.smallKey);
		AllDats.Self.GetMoXingLieBiaoi(component.oneId, component.twoId, delegate (List<OneChanPin> c)
		{
			UIView.Self.InitStage(ObjectData.StageClass.Commen, c); 
		});
	}

	private void InitMirror()
	{
		OneGetDatsButton component = btn_Mirror.GetComponent< OneGetDatsButton>(); 
		Debug.Log((component.oneId + "\t" + component.twoId) + component.key + component.smallKey);
		AllDats.Self.GetMoXingLieBiaoi(component.oneId, component.twoId, delegate (List<OneChanPin> c)
		{
			UIView.Self.InitStage(ObjectData.StageClass.Mirror, c);
		});
	}

	private void InitPersonality()
	{
		OneGetDatsButton component = btn_Personality.GetComponent<OneGetDatsButton>();
		Debug.Log((component.oneId + "\t" + component.twoId) + component.key + component.smallKey);
		AllDats.Self.GetMoXingLieBiaoi(component.oneId, component.twoId, delegate (List<OneChanPin> c)
		{
			UIView.Self.InitStage(ObjectData.StageClass.Personality, c); 
		});
	}
}
