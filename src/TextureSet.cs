/*
 * Syncs a texture panel with the selected object's materials each time the component is enabled.
 * Enabling first requests a product list; its callback runs Load on CanvasDesign's coroutine host,
 * and Load only hides the wait panel. Without waiting for that list, OnEnable then copies the UV
 * offset and scale of the object's live materials into materialSet. Awake publishes the instance
 * as the static Self.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
public class TextureSet : MonoBehaviour
{
	/// <summary>
	/// Each instance's Awake overwrites this, so it refers to the most recently awakened one.
	/// </summary>
	public static TextureSet Self;
	/// <summary>
	/// Hidden from the Inspector, so other code must assign it before this component is enabled;
	/// SetSlidersOnEnable dereferences it at once.
	/// </summary>
	[HideInInspector]
	public MaterialSet materialSet;

	void Awake()
	{
		Self = this;
	}

	void OnEnable()
	{
		InitTextures();

		//执行一次这个模块的设置滑动条数值
		SetSlidersOnEnable();
	}

	//载入所有纹理图片（调用自身模块各个贴图方法）
	public void InitTextures()
	{
		DestroyTable();
		// The callback may receive null, which Load handles by logging instead of failing.
		AllDats.Self.GetMoXingLieBiaoi(182, -1, (List<OneChanPin> los) =>
		{
			CanvasDesign.Instance.StartCoroutine(Load(los));
			//显示贴图，自动关闭转圈圈
		});
	}

	public IEnumerator Load(List<OneChanPin> los)
	{
		// Both branches hide the wait panel, so it closes whether or not a list arrived; the
		// coroutine then ends at once.
		if (los == null)
		{
			CanvasShow.Instance.panelWait.Hide();
			Debug.Log("No This Type" + ObjectData.MeshType.TextureMaterial.ToString());
		}
		else
		{
			CanvasShow.Instance.panelWait.Hide();
		}
		yield break;
	}

	//当这个贴图界面开启的时候，设置滚动条
	private void SetSlidersOnEnable()
	{
		// These are the materials currently on materialSet's object, and they are paired with
		// materialSet.mats by name below.
		List<Material> mats = CanvasSpaceOverlay.Instance.openScene.GetMeshRenderer(materialSet.gameObject);

		for (int i = 0; i < mats.Count; i++)
		{
			for (int j = 0; j < materialSet.mats.Length; j++)
			{
				// Names match when either one contains the other, so a runtime copy such as "Wood
				// (Instance)" pairs with "Wood".
				if (materialSet.mats[j].name.Contains(mats[i].name) || mats[i].name.Contains(materialSet.mats[j].name))
				{
					// These defaults, zero offset and unit scale, remain when none of the listed
					// slots holds a texture.
					Vector2 offset = new Vector2(0, 0);
					Vector2 scale = new Vector2(1, 1);

					// Slots are tried in this fixed order, and only the first one with an assigned
					// texture supplies the values.
					if (mats[i].HasProperty("_MainTex") && mats[i].GetTexture("_MainTex"))
					{

						offset = mats[i].GetTextureOffset("_MainTex");
						scale = mats[i].GetTextureScale("_MainTex");
					}
					else if (mats[i].HasProperty("_FaceTex") && mats[i].GetTexture("_FaceTex"))
					{

						offset = mats[i].GetTextureOffset("_FaceTex");
						scale = mats[i].GetTextureScale("_FaceTex");
					}
					else if (mats[i].HasProperty("_MetallicGlossMap") && mats[i].GetTexture("_MetallicGlossMap"))
					{

						offset = mats[i].GetTextureOffset("_MetallicGlossMap");
						scale = mats[i].GetTextureScale("_MetallicGlossMap");
					}
					else if (mats[i].HasProperty("_BumpMap") && mats[i].GetTexture("_BumpMap"))
					{

						offset = mats[i].GetTextureOffset("_BumpMap");
						scale = mats[i].GetTextureScale("_BumpMap");
					}
					else if (mats[i].HasProperty("_ParallaxMap") && mats[i].GetTexture("_ParallaxMap"))
					{

						offset = mats[i].GetTextureOffset("_ParallaxMap");
						scale = mats[i].GetTextureScale("_ParallaxMap");
					}
					else if (mats[i].HasProperty("_OcclusionMap") && mats[i].GetTexture("_OcclusionMap"))
					{

						offset = mats[i].GetTextureOffset("_OcclusionMap");
						scale = mats[i].GetTextureScale("_OcclusionMap");
					}
					else if (mats[i].HasProperty("_EmissionMap") && mats[i].GetTexture("_EmissionMap"))
					{

						offset = mats[i].GetTextureOffset("_EmissionMap");
						scale = mats[i].GetTextureScale("_EmissionMap");
					}
					else if (mats[i].HasProperty("_DetailAlbedoMap") && mats[i].GetTexture("_DetailAlbedoMap"))
					{

						offset = mats[i].GetTextureOffset("_DetailAlbedoMap");
						scale = mats[i].GetTextureScale("_DetailAlbedoMap");
					}
					else if (mats[i].HasProperty("_DetailNormalMap") && mats[i].GetTexture("_DetailNormalMap"))
					{

						offset = mats[i].GetTextureOffset("_DetailNormalMap");
						scale = mats[i].GetTextureScale("_DetailNormalMap");
					}

					// Each match overwrites these fields, so when several pairs match, the last
					// one in loop order wins.
					materialSet.Offset_x = offset.x;
					materialSet.Offset_y = offset.y;
					materialSet.Scale_x = scale.x;
					materialSet.Scale_y = scale.y;
				}
			}
		}
	}

	//先销毁再加载
	public void DestroyTable()
	{
		// Stops only coroutines started on this component.
		StopAllCoroutines();
	}
}
