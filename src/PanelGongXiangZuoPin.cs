/*
 * Runs the mobile shared-works panel: on enable it fetches an item by a fixed key and downloads
 * that item's image URL into the bG display. On disable it clears bG's default texture. Awake
 * looks up the two buttons by child path when they are not assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;
using RenderHeads.Media.AVProVideo;

/// <summary>
/// 手机共享作品面板
/// </summary>
public class PanelGongXiangZuoPin : PanelLianXiKeFuMobile
{
    public DisplayUGUI bG;

    public void Awake()
    {
		// Falls back to a child-path lookup only when the inspector reference is empty.
		if (!btnAddWechat)
		{
			btnAddWechat = transform.Find("Image/BG/btnFuZhiWeiXin").GetComponent<Button>();
		}
		if (!btnBoDaDianHua)
		{
			btnBoDaDianHua = transform.Find("Image/BG/btnBoDaPhone").GetComponent<Button>();
		}
    }

    public override void OnEnable()
    {
		base.OnEnable();
		StartCoroutine(ASingletonObject<NetProbably>.Instance.GetAItem("共享作品背景手机", delegate(OnGetAItemDataBack ogadb)
		{
			StartCoroutine(ASingletonObject<DownFileManager>.Instance.DownloadImage(bG, ogadb.data.url, true, null));
		}));
    }

	public override void OnDisable()
	{
		base.OnDisable();
		// Runs after the base cleanup and empties the display's default texture.
		bG._defaultTexture = null;
	}
}
