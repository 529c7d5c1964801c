/*
 * On every enable, sets UIRight's state and requests model lists for ids 172 and 173; each
 * callback starts a coroutine that logs and stops on a null list, and otherwise shows and then
 * hides the shared wait panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SceneMaterialSet : MonoBehaviour
{
	public static SceneMaterialSet Self;

    private void Start()
    {
        // Unity calls OnEnable before Start on first activation, so Self is still unset during
        // that first OnEnable.
        Self = this;
    }

	private void OnEnable()
	{
		UIRight.Self.state = true;
		InitSkybox();
		InitCarpet();
	}

	private void InitSkybox()
	{
		AllDats.Self.GetMoXingLieBiaoi(172, -1, delegate (List<OneChanPin> lc)
		{
			StartCoroutine(InitSkybox(lc));
		});
	}

	private IEnumerator InitSkybox(List<OneChanPin> lc)
	{
		// Only null counts as missing; an empty list still goes on to the wait panel.
		if (lc == null)
		{
			Debug.Log("No This Type" + ObjectData.MeshType.Skybox);
			yield break;
		}
		ASingletonObject<CanvasShow>.Instance.panelWait.OnShow("资源加载中，请稍后...");
		ASingletonObject<CanvasShow>.Instance.panelWait.Hide();
		yield break;
	}

	private void InitCarpet()
	{
		AllDats.Self.GetMoXingLieBiaoi(173, -1, delegate (List<OneChanPin> lc)
		{
			StartCoroutine(InitCarpet(lc));
		}); 
	}

	private IEnumerator InitCarpet(List<OneChanPin> lc)
	{
		if (lc == null)
		{
			Debug.Log("No This Type" + ObjectData.MeshType.Carpet);
			yield break;
		}
		ASingletonObject<CanvasShow>.Instance.panelWait.OnShow("资源加载中，请稍后...");
		ASingletonObject<CanvasShow>.Instance.panelWait.Hide();
		yield break;
	}
}
