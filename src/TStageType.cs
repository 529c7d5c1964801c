/*
 * Wires three buttons to model-list requests: each takes oneId and twoId from its own
 * OneGetDatsButton, logs them with the keys, and passes the callback's list to
 * UIView.Self.InitTStage with the matching TStageClass value.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TStageType : MonoBehaviour
{
	public Button btn_Commen;

	public Button btn_Mirror;

	public Button btn_Personality;

	private void Start()
	{
		// Each button field must be assigned before Start runs, since AddListener on a null field
		// throws.
		btn_Commen.onClick.AddListener(InitCommen);
		btn_Mirror.onClick.AddListener(InitMirror);
		btn_Personality.onClick.AddListener(InitPersonality);
	}

	private void InitCommen()
	{
		// The ids are read at click time, so changes to this OneGetDatsButton after Start apply to
		// the next request.
		OneGetDatsButton component = btn_Commen.GetComponent<OneGetDatsButton>();
		Debug.Log((component.oneId + "\t" + component.twoId) + component.key + component.smallKey);
		AllDats.Self.GetMoXingLieBiaoi(component.oneId, component.twoId, delegate (List<OneChanPin> c)
		{
			UIView.Self.InitTStage(ObjectData.TStageClass.Commen, c); 
		});
	}

	private void InitMirror()
	{
		OneGetDatsButton component = btn_Mirror.GetComponent<OneGetDatsButton>();
		Debug.Log((component.oneId + "\t" + component.twoId) + component.key + component.smallKey);
		AllDats.Self.GetMoXingLieBiaoi(component.oneId, component.twoId, delegate (List<OneChanPin> c)
		{
			UIView.Self.InitTStage(ObjectData.TStageClass.Mirror, c); 
		});
	}

	private void InitPersonality()
	{
		OneGetDatsButton component = btn_Personality.GetComponent<OneGetDatsButton>();
		Debug.Log((component.oneId + "\t" + component.twoId) + component.key + component.smallKey);
		AllDats.Self.GetMoXingLieBiaoi(component.oneId, component.twoId, delegate (List<OneChanPin> c)
		{
			UIView.Self.InitTStage(ObjectData.TStageClass.Personality, c); 
		});
	}
}
