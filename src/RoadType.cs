/*
 * Wires two buttons so that each requests a model list using the oneId and twoId on its own
 * OneGetDatsButton, logs those ids and keys, and hands the callback's list to UIView.Self.InitRoad
 * tagged R_Iron or Other.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RoadType : MonoBehaviour
{
	public Button btn_Iron;

	public Button btn_Other;

    private void Start()
    {
        btn_Iron.onClick.AddListener(InitIron);
        btn_Other.onClick.AddListener(InitOther);
    }

    private void InitIron()
    { 
		// The ids are read when the button is clicked, so edits to the OneGetDatsButton after
		// Start apply to the next click.
		OneGetDatsButton component = btn_Iron.GetComponent< OneGetDatsButton>();
		Debug.Log((component.oneId + "\t" + component.twoId) + component.key + component.smallKey);
		AllDats.Self.GetMoXingLieBiaoi(component.oneId, component.twoId, delegate (List<OneChanPin> c)
		{
			UIView.Self.InitRoad(ObjectData.TypeClass.R_Iron, c);
		});
	}

	private void InitOther()
	{
		OneGetDatsButton component = btn_Other.GetComponent<OneGetDatsButton>(); 
		Debug.Log((component.oneId + "\t" + component.twoId) + component.key + component.smallKey);
		AllDats.Self.GetMoXingLieBiaoi(component.oneId, component.twoId, delegate (List<OneChanPin> c)
		{
			UIView.Self.InitRoad(ObjectData.TypeClass.Other, c); 
		});
	}
}
