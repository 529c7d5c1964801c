/*
 * Drives an editor panel for creating or editing a work entry from a category chosen on
 * panelKanTu2. The user picks a cover, images, videos, a Dat file, music and two kinds of document
 * lists; each pick becomes a child item under a layout parent, and those children are the panel's
 * working state. OnClickBtnOk validates and then branches by software version: OnOkFree copies
 * everything into a folder under streaming assets and writes description.json, while OnOkPay
 * builds a DescriptionOfAProduct and runs OnUpFileToServer followed by OnUpFangAnWuLiaoShiPin.
 * OnEnable and OnDisable bracket each use, filling and undoing the dropdowns and the shared option
 * lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using LitJson;
using RenderHeads.Media.AVProVideo;
using SFB;
using UnityEngine;
using UnityEngine.UI;

public class PanelLocalChanPin : APanelUniversal
{
	/// <summary>
	/// Placeholder put at index 0 of every dropdown list, so option 0 always means no choice.
	/// </summary>
	public const string noSelect = "无";

	/// <summary>
	/// Prefix removed from remote URLs to turn them back into server-relative paths before
	/// resubmitting.
	/// </summary>
	private const string storageHost = "https://files.example";

	public Text textTitle;

	public InputField inputName;

	public Button btnFengMian;

	public DisplayUGUI imgFengMian;

	public Button btnUp;

	public Button btnOk;

	public GameObject prefabYulantu;

	public Transform yulantuContent;

	/// <summary>
	/// Path of the chosen cover; OnOkFree and OnOkPay copy or upload it only when File.Exists holds
	/// for it.
	/// </summary>
	public string fengMianUrl;

	/// <summary>
	/// True while editing an existing entry. It enables OK from the start and picks the success
	/// message.
	/// </summary>
	public bool isBiaJi;

	/// <summary>
	/// Folder of the local entry being edited; OnOkFree compares it with the target folder and may
	/// delete it.
	/// </summary>
	public string strBianJiOldFullName;

	/// <summary>
	/// Prefix of every upload key built by GetSaveKey.
	/// </summary>
	public string serverFolder;

	public GameObject prefabCeHuaWuLiaoItem;

	public Button btnUpDat;

	public Transform datInsItem;

	public Button btnUpMusic;

	public Transform musicInsItem;

	public Button btnCeHuaFangAn;

	public Transform ceHuaParent;

	public Button btnBaoJiaWuLiao;

	public Transform baoJiaParent;

	public ContentSizeFitter sizeFitter;

	public Button btnUpVideo;

	public Transform shiPinParent;

	public Transform shiPinParentYiQiKaiGuan;

	public RectTransform content;

	public Dropdown dropColor;

	public Dropdown dropStyle;

	public Dropdown dropHuanJing;

	public Dropdown dropZhiXing;

	/// <summary>
	/// Ids of already-uploaded attachments removed during this edit; OnUpFangAnWuLiaoShiPin deletes
	/// them on the server and then clears the list.
	/// </summary>
	public List<int> vids;

	public List<GameObject> objsOnAdd3DShow;

	public List<GameObject> onPayShow;

	public GameObject zhiXingTuanDui;

	/// <summary>
	/// Entry being edited in the paid flow, or null for a new one. OnOkPay reuses it, so fields it
	/// does not touch keep their loaded values.
	/// </summary>
	public DescriptionOfAProduct nowDescriptionOfAProduct;

	public PanelLocalChanPin()
	{
		serverFolder = "UserLocalFile/";
		vids = new List<int>();
	}

	public override void OnEnable()
	{
		// OK starts enabled only in edit mode. A new entry waits until IsNotShangChuanBuXianShi
		// sees content.
		base.OnEnable();
		SetYangShi();
		btnOk.interactable = isBiaJi;
		content.anchoredPosition = Vector2.zero;
		zhiXingTuanDui.SetActive(ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowKanDe == "婚礼视频库");
		// The option lists belong to panelKanTu2 and are changed in place. The placeholder goes in
		// only if it is not already first, and OnDisable removes it again, so repeated show and
		// hide never stacks it. Index 0 is read first, so each list must be non-empty.
		if (ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowOneReturnedData.data.color[0] != "无")
		{
			ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowOneReturnedData.data.color.Insert(0, "无");
		}
		// AddOptions appends, so this depends on OnDisable having cleared the dropdown. Otherwise
		// options would repeat on every enable.
		dropColor.AddOptions(ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowOneReturnedData.data.color);
		dropColor.value = 0;
		if (ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowOneReturnedData.data.style[0] != "无")
		{
			ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowOneReturnedData.data.style.Insert(0, "无");
		}
		dropStyle.AddOptions(ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowOneReturnedData.data.style);
		dropStyle.value = 0;
		if (ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowOneReturnedData.data.protuct_sur[0] != "无")
		{
			ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowOneReturnedData.data.protuct_sur.Insert(0, "无");
		}
		dropHuanJing.AddOptions(ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowOneReturnedData.data.protuct_sur);
		dropHuanJing.value = 0;
		if (ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowOneReturnedData.data.Product_people[0] != "无")
		{
			ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowOneReturnedData.data.Product_people.Insert(0, "无");
		}
		dropZhiXing.AddOptions(ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowOneReturnedData.data.Product_people);
		dropZhiXing.value = 0;
	}

	public override void Start()
	{
		base.Start();
		btnFengMian.onClick.AddListener(OnClickBtnFengMian);
		btnUp.onClick.AddListener(OnClickBtnUp);
		btnUpVideo.onClick.AddListener(OnClickBtnUpVideo);
		btnOk.onClick.AddListener(OnClickBtnOk);
		// The four document buttons and the onPayShow objects only come into play in the Pay
		// version. In other versions those buttons keep no listener.
		if (ASingletonObject<UserInfo>.Instance.softwareVersion == ThisSoftwareVersion.Pay)
		{
			for (int i = 0; i < onPayShow.Count; i++)
			{
				onPayShow[i].gameObject.SetActive(value: true);
			}
			btnUpDat.onClick.AddListener(OnClickBtnUpDat);
			btnUpMusic.onClick.AddListener(OnClickBtnUpMusic);
			btnCeHuaFangAn.onClick.AddListener(OnClickBtnCeHuaFangAn);
			btnBaoJiaWuLiao.onClick.AddListener(OnClickBtnBaoJiaWuLiao);
		}
	}

	public void OnClickBtnBaoJiaWuLiao()
	{
		ExtensionFilter[] extensions = new ExtensionFilter[1]
		{
			new ExtensionFilter("报价物料单文件", "*")
		};
		// Multiselect is on, so any number of files may be added. Each new file becomes a child of
		// baoJiaParent, and that child holds the path until OnOkPay reads it.
		string[] array = StandaloneFileBrowser.OpenFilePanel("上传报价物料单文件", string.Empty, extensions, multiselect: true);
		if (array == null)
		{
			return;
		}
		for (int i = 0; i < array.Length; i++)
		{
			// Paths that are empty or fail Tools.IsGreaterThan with limit 10 are skipped without
			// any message.
			if (!string.IsNullOrEmpty(array[i]) && Tools.IsGreaterThan(array[i], 10f))
			{
				Debug.Log(array[i]);
				GameObject gameObject = UnityEngine.Object.Instantiate(prefabCeHuaWuLiaoItem, baoJiaParent);
				gameObject.GetComponent<OneUpWenDangItem>().url = array[i];
				gameObject.GetComponentInChildren<Text>().text = Path.GetFileName(array[i]);
			}
		}
		// Rows of varying count change the list height, so the ContentSizeFitter is toggled to
		// make it measure again.
		RefreshTheInterface();
	}

	public void OnClickBtnCeHuaFangAn()
	{
		ExtensionFilter[] extensions = new ExtensionFilter[1]
		{
			new ExtensionFilter("策划方案文件", "*")
		};
		string[] array = StandaloneFileBrowser.OpenFilePanel("上传策划方案文件", string.Empty, extensions, multiselect: true);
		if (array == null)
		{
			return;
		}
		for (int i = 0; i < array.Length; i++)
		{
			if (!string.IsNullOrEmpty(array[i]) && Tools.IsGreaterThan(array[i], 10f))
			{
				Debug.Log(array[i]);
				GameObject gameObject = UnityEngine.Object.Instantiate(prefabCeHuaWuLiaoItem, ceHuaParent);
				gameObject.GetComponent<OneUpWenDangItem>().url = array[i];
				gameObject.GetComponentInChildren<Text>().text = Path.GetFileName(array[i]);
			}
		}
		RefreshTheInterface();
	}

	public void OnClickBtnUpMusic()
	{
		ExtensionFilter[] extensions = new ExtensionFilter[1]
		{
			new ExtensionFilter("音乐文件", "mp3")
		};
		// Single select: a new pick replaces the existing music item, and the label is the file
		// name without its extension.
		string[] array = StandaloneFileBrowser.OpenFilePanel("上传音乐文件", string.Empty, extensions, multiselect: false);
		if (array != null && array.Length != 0 && !string.IsNullOrEmpty(array[0]) && Tools.IsGreaterThan(array[0], 5f))
		{
			Debug.Log(array[0]);
			if (musicInsItem.childCount != 0)
			{
				musicInsItem.DestroyChinds();
			}
			GameObject gameObject = UnityEngine.Object.Instantiate(prefabCeHuaWuLiaoItem, musicInsItem.transform);
			gameObject.GetComponent<OneUpWenDangItem>().url = array[0];
			gameObject.GetComponentInChildren<Text>().text = Path.GetFileNameWithoutExtension(array[0]);
			// Stretching the anchors from zero to one makes the single item fill its slot.
			gameObject.GetComponent<RectTransform>().anchorMin = Vector2.zero;
			gameObject.GetComponent<RectTransform>().anchorMax = Vector2.one;
		}
	}

	public void OnClickBtnUpDat()
	{
		ExtensionFilter[] extensions = new ExtensionFilter[1]
		{
			new ExtensionFilter("Dat文件", "dat")
		};
		string[] array = StandaloneFileBrowser.OpenFilePanel("上传设计软件Dat文件", string.Empty, extensions, multiselect: false);
		if (array != null && array.Length != 0 && !string.IsNullOrEmpty(array[0]) && Tools.IsGreaterThan(array[0], 50f))
		{
			// The file is accepted only if it parses as XML. With XmlResolver set to null, no
			// external entities or DTDs are fetched while it loads.
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			try
			{
				xmlDocument.Load(array[0]);
			}
			catch (Exception)
			{
				// When parsing fails the message is shown and the method returns before touching
				// datInsItem, so any earlier Dat item stays.
				ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("您选择的不是设计软件的Dat文件");
				return;
			}
			Debug.Log(array[0]);
			if (datInsItem.childCount != 0)
			{
				datInsItem.DestroyChinds();
			}
			GameObject gameObject = UnityEngine.Object.Instantiate(prefabCeHuaWuLiaoItem, datInsItem.transform);
			gameObject.GetComponent<OneUpWenDangItem>().url = array[0];
			gameObject.GetComponentInChildren<Text>().text = Path.GetFileNameWithoutExtension(array[0]);
			gameObject.GetComponent<RectTransform>().anchorMin = Vector2.zero;
			gameObject.GetComponent<RectTransform>().anchorMax = Vector2.one;
		}
		// Runs even when the dialog returned nothing, which re-evaluates the OK button either way.
		IsNotShangChuanBuXianShi();
	}

	public void OnClickBtnOk()
	{
		// The title is trimmed, so a name of only spaces counts as empty and is rejected.
		string title = inputName.text.Trim();
		if (string.IsNullOrEmpty(title))
		{
			ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("请填写作品名称");
			return;
		}
		// A cover is required only in the Pay version. Its presence is judged by the preview
		// texture, not by fengMianUrl.
		if (ASingletonObject<UserInfo>.Instance.softwareVersion == ThisSoftwareVersion.Pay && imgFengMian._defaultTexture == null)
		{
			ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("封面必须上传！");
			return;
		}
		// Each category needs its own kind of content. The 3D category needs a Dat item, the two
		// image categories need at least one image, and the video category needs a video. Any
		// other category skips this check.
		switch (ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowKanDe)
		{
		case "3D虚拟婚礼展示":
			if (datInsItem.childCount == 0)
			{
				ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("还没有上传Dat文件");
				return;
			}
			break;
		case "婚礼作品图库":
		case "婚礼设计图库":
			if (yulantuContent.childCount == 0)
			{
				ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("请至少上传一张图片");
				return;
			}
			break;
		case "婚礼视频库":
			if (shiPinParent.GetComponentInChildren<HorizontalLayoutGroup>(true).transform.childCount == 0)
			{
				ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("请至少上传一段视频");
				return;
			}
			break;
		}
		switch (ASingletonObject<UserInfo>.Instance.softwareVersion)
		{
		case ThisSoftwareVersion.Free:
			OnOkFree(title);
			break;
		case ThisSoftwareVersion.Pay:
			OnOkPay(title);
			break;
		// An expired paid version passes validation but saves nothing.
		case ThisSoftwareVersion.PayExpired:
			break;
		default:
			Debug.LogError("!!!!!!");
			break;
		}
	}

	public void OnOkFree(string title)
	{
		// Target folder is streaming assets/LocalWork/ plus the category folder from DuiYingGuanXi
		// and the title.
		string path = ASingletonObject<AddressData>.Instance.streamingAssetsPath + "/LocalWork/" + ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.DuiYingGuanXi() + title;
		Action deleteOld = null;
		// An existing folder is an error for a new entry, and for an edit renamed to another entry's
		// name. For an edit that kept its name, the files are overwritten in place.
		if (Directory.Exists(path))
		{
			if (!isBiaJi || Path.GetFullPath(path) != Path.GetFullPath(strBianJiOldFullName))
			{
				ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("已存在相同名称的作品");
				return;
			}
		}
		else
		{
			if (isBiaJi)
			{
				// Deleting the old folder waits until the new one is fully written, because items
				// may still point at source files inside it during the copies below.
				deleteOld = delegate
				{
					Directory.Delete(strBianJiOldFullName, recursive: true);
				};
			}
			Directory.CreateDirectory(path);
		}
		if (!string.IsNullOrEmpty(fengMianUrl) && File.Exists(fengMianUrl))
		{
			Debug.Log($"封面：{fengMianUrl}");
			string fengMianPath = path + "/FengMian" + Path.GetExtension(fengMianUrl);
			// The copy is skipped when the source already is the destination, as when an unrenamed
			// edit kept its own cover. Otherwise every file whose name contains FengMian is
			// removed first, so an old FengMian.png does not survive next to a new FengMian.jpg.
			if (fengMianUrl.Replace('\\', '/') != fengMianPath)
			{
				FileInfo[] files = new DirectoryInfo(path).GetFiles();
				for (int i = 0; i < files.Length; i++)
				{
					if (files[i].Name.Contains("FengMian"))
					{
						files[i].Delete();
					}
				}
				File.Copy(fengMianUrl, fengMianPath, overwrite: true);
			}
		}
		OneLocalImageOrVideoItem[] yulantuItems = yulantuContent.GetComponentsInChildren<OneLocalImageOrVideoItem>();
		for (int j = 0; j < yulantuItems.Length; j++)
		{
			if (!string.IsNullOrEmpty(yulantuItems[j].oneImageOrVideoUrl.url) && File.Exists(yulantuItems[j].oneImageOrVideoUrl.url))
			{
				Debug.Log($"本地图片或视频封面：{yulantuItems[j].oneImageOrVideoUrl.url}");
				// Files are renamed by position: the third image item with a .png source becomes
				// 2_Image.png. The item field is then cut to the bare name that description.json
				// stores.
				string imagePath = path + "/" + j + "_Image" + Path.GetExtension(yulantuItems[j].oneImageOrVideoUrl.url);
				if (yulantuItems[j].oneImageOrVideoUrl.url != imagePath.Replace('/', '\\'))
				{
					File.Copy(yulantuItems[j].oneImageOrVideoUrl.url, imagePath, overwrite: true);
				}
				yulantuItems[j].oneImageOrVideoUrl.url = Path.GetFileName(imagePath);
			}
			if (!string.IsNullOrEmpty(yulantuItems[j].oneImageOrVideoUrl.fileUrl) && File.Exists(yulantuItems[j].oneImageOrVideoUrl.fileUrl))
			{
				Debug.Log($"本地视频：{yulantuItems[j].oneImageOrVideoUrl.fileUrl}");
				string videoPath = path + "/" + j + "_Video" + Path.GetExtension(yulantuItems[j].oneImageOrVideoUrl.fileUrl);
				if (yulantuItems[j].oneImageOrVideoUrl.fileUrl != videoPath.Replace('/', '\\'))
				{
					File.Copy(yulantuItems[j].oneImageOrVideoUrl.fileUrl, videoPath, overwrite: true);
				}
				yulantuItems[j].oneImageOrVideoUrl.fileUrl = Path.GetFileName(videoPath);
			}
			if (!string.IsNullOrEmpty(yulantuItems[j].oneImageOrVideoUrl.xmlUrl) && File.Exists(yulantuItems[j].oneImageOrVideoUrl.xmlUrl))
			{
				Debug.Log($"本地Dat：{yulantuItems[j].oneImageOrVideoUrl.xmlUrl}");
				string datPath = path + "/" + j + "_Dat" + Path.GetExtension(yulantuItems[j].oneImageOrVideoUrl.xmlUrl);
				if (yulantuItems[j].oneImageOrVideoUrl.xmlUrl != datPath.Replace('/', '\\'))
				{
					File.Copy(yulantuItems[j].oneImageOrVideoUrl.xmlUrl, datPath, overwrite: true);
				}
				yulantuItems[j].oneImageOrVideoUrl.xmlUrl = Path.GetFileName(datPath);
			}
		}
		OneLocalImageOrVideoItem[] shiPinItems = shiPinParent.GetComponentsInChildren<OneLocalImageOrVideoItem>();
		if (shiPinItems != null)
		{
			for (int k = 0; k < shiPinItems.Length; k++)
			{
				if (!string.IsNullOrEmpty(shiPinItems[k].oneImageOrVideoUrl.fileUrl) && File.Exists(shiPinItems[k].oneImageOrVideoUrl.fileUrl))
				{
					Debug.Log($"本地视频：{shiPinItems[k].oneImageOrVideoUrl.fileUrl}");
					string videoPath = path + "/" + k + "_Video" + Path.GetExtension(shiPinItems[k].oneImageOrVideoUrl.fileUrl);
					if (shiPinItems[k].oneImageOrVideoUrl.fileUrl != videoPath.Replace('/', '\\'))
					{
						File.Copy(shiPinItems[k].oneImageOrVideoUrl.fileUrl, videoPath, overwrite: true);
					}
					shiPinItems[k].oneImageOrVideoUrl.fileUrl = Path.GetFileName(videoPath);
				}
			}
		}
		// Entries from both containers go into one list. The image items come first, in the same
		// order as their copied files.
		List<OneImageOrVideoUrl> list = yulantuItems.Select((OneLocalImageOrVideoItem it) => it.oneImageOrVideoUrl).ToList();
		list.AddRange(shiPinItems.Select((OneLocalImageOrVideoItem it) => it.oneImageOrVideoUrl).ToList());
		for (int l = 0; l < list.Count; l++)
		{
			// objImage holds a scene object, so it is cleared before serialisation. The three
			// paths are reduced to file names, which also covers entries whose file was not found
			// above.
			list[l].objImage = null;
			list[l].fileUrl = Path.GetFileName(list[l].fileUrl);
			list[l].url = Path.GetFileName(list[l].url);
			list[l].xmlUrl = Path.GetFileName(list[l].xmlUrl);
		}
		// Cleanup must come before writing description.json. It deletes every file not named in
		// the list, which would include a freshly written description.
		ChickedAndDelete(path, list);
		string json = JsonMapper.ToJson(list);
		json = Tools.ToSolveTheCode(json);
		Debug.Log(json);
		File.WriteAllText(path + "/description.json", json);
		if (deleteOld != null)
		{
			deleteOld();
		}
		if (ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.isBenDi)
		{
			ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.Init();
		}
		Hide();
	}

	public void OnOkPay(string title)
	{
		// Reusing the loaded description keeps its id and other loaded fields. Only category, the
		// four tags, name and the lists below are updated.
		DescriptionOfAProduct descriptionOfAProduct = nowDescriptionOfAProduct ?? new DescriptionOfAProduct();
		if (descriptionOfAProduct.category != ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowKanDe)
		{
			descriptionOfAProduct.category = ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowKanDe;
		}
		// Each tag takes the selected option's text, so an unchosen tag stores the placeholder.
		descriptionOfAProduct.color = dropColor.options[dropColor.value].text;
		descriptionOfAProduct.style = dropStyle.options[dropStyle.value].text;
		descriptionOfAProduct.protuct_sur = dropHuanJing.options[dropHuanJing.value].text;
		descriptionOfAProduct.Product_people = dropZhiXing.options[dropZhiXing.value].text;
		if (descriptionOfAProduct.name != title)
		{
			descriptionOfAProduct.name = title;
		}
		if (!string.IsNullOrEmpty(fengMianUrl) && File.Exists(fengMianUrl))
		{
			Debug.Log($"封面：{fengMianUrl}");
			// Only a local cover file replaces image. Otherwise the loaded server path is kept for
			// resubmission.
			descriptionOfAProduct.image = fengMianUrl;
		}
		OneLocalImageOrVideoItem[] yulantuItems = yulantuContent.GetComponentsInChildren<OneLocalImageOrVideoItem>();
		for (int i = 0; i < yulantuItems.Length; i++)
		{
			if (!string.IsNullOrEmpty(yulantuItems[i].oneImageOrVideoUrl.url) && File.Exists(yulantuItems[i].oneImageOrVideoUrl.url))
			{
				Debug.Log($"本地图片或视频封面：{yulantuItems[i].oneImageOrVideoUrl.url}");
				if (descriptionOfAProduct.images == null)
				{
					descriptionOfAProduct.images = new List<string>();
				}
				// Local images are appended to any server paths already loaded in images.
				// OnDeleteOneItem has removed those the user deleted.
				descriptionOfAProduct.images.Add(yulantuItems[i].oneImageOrVideoUrl.url);
			}
			if (!string.IsNullOrEmpty(yulantuItems[i].oneImageOrVideoUrl.fileUrl) && File.Exists(yulantuItems[i].oneImageOrVideoUrl.fileUrl))
			{
				Debug.Log($"本地视频：{yulantuItems[i].oneImageOrVideoUrl.fileUrl}");
				if (descriptionOfAProduct.video == null)
				{
					descriptionOfAProduct.video = new List<string>();
				}
				if (descriptionOfAProduct.video.Count != 0)
				{
					// The video, file_url and mp3_url lists are kept to one entry each. Every
					// local find clears the list first, so the last one found wins.
					descriptionOfAProduct.video.Clear();
				}
				descriptionOfAProduct.video.Add(yulantuItems[i].oneImageOrVideoUrl.fileUrl);
			}
			if (!string.IsNullOrEmpty(yulantuItems[i].oneImageOrVideoUrl.xmlUrl) && File.Exists(yulantuItems[i].oneImageOrVideoUrl.xmlUrl))
			{
				Debug.Log($"本地Dat：{yulantuItems[i].oneImageOrVideoUrl.xmlUrl}");
				if (descriptionOfAProduct.file_url == null)
				{
					descriptionOfAProduct.file_url = new List<string>();
				}
				if (descriptionOfAProduct.file_url.Count != 0)
				{
					descriptionOfAProduct.file_url.Clear();
				}
				descriptionOfAProduct.file_url.Add(yulantuItems[i].oneImageOrVideoUrl.xmlUrl);
				descriptionOfAProduct.load_price = "666";
			}
		}
		// The Dat item under datInsItem is read after the preview items, so when both exist it
		// decides file_url.
		OneUpWenDangItem datItem = datInsItem.GetComponentInChildren<OneUpWenDangItem>();
		if (datItem && !string.IsNullOrEmpty(datItem.url) && File.Exists(datItem.url))
		{
			Debug.Log($"本地Dat：{datItem.url}");
			if (descriptionOfAProduct.file_url == null)
			{
				descriptionOfAProduct.file_url = new List<string>();
			}
			if (descriptionOfAProduct.file_url.Count != 0)
			{
				descriptionOfAProduct.file_url.Clear();
			}
			descriptionOfAProduct.file_url.Add(datItem.url);
			descriptionOfAProduct.load_price = "666";
		}
		OneUpWenDangItem musicItem = musicInsItem.GetComponentInChildren<OneUpWenDangItem>();
		if (musicItem && !string.IsNullOrEmpty(musicItem.url) && File.Exists(musicItem.url))
		{
			Debug.Log($"本地音乐：{musicItem.url}");
			if (descriptionOfAProduct.mp3_url == null)
			{
				descriptionOfAProduct.mp3_url = new List<string>();
			}
			if (descriptionOfAProduct.mp3_url.Count != 0)
			{
				descriptionOfAProduct.mp3_url.Clear();
			}
			descriptionOfAProduct.mp3_url.Add(musicItem.url);
		}
		OneUpWenDangItem[] ceHuaItems = ceHuaParent.GetComponentsInChildren<OneUpWenDangItem>();
		if (ceHuaItems != null)
		{
			for (int j = 0; j < ceHuaItems.Length; j++)
			{
				if (!string.IsNullOrEmpty(ceHuaItems[j].url) && File.Exists(ceHuaItems[j].url))
				{
					if (descriptionOfAProduct.fang_an == null)
					{
						descriptionOfAProduct.fang_an = new List<OneSyncFileData>();
					}
					// Document rows become name/url pairs. Only rows still pointing at a local
					// file are added here; loaded rows are already in fang_an.
					descriptionOfAProduct.fang_an.Add(new OneSyncFileData
					{
						name = ceHuaItems[j].GetComponentInChildren<Text>().text,
						url = ceHuaItems[j].url
					});
				}
			}
		}
		OneUpWenDangItem[] baoJiaItems = baoJiaParent.GetComponentsInChildren<OneUpWenDangItem>();
		if (baoJiaItems != null)
		{
			for (int k = 0; k < baoJiaItems.Length; k++)
			{
				if (!string.IsNullOrEmpty(baoJiaItems[k].url) && File.Exists(baoJiaItems[k].url))
				{
					if (descriptionOfAProduct.wu_liao == null)
					{
						descriptionOfAProduct.wu_liao = new List<OneSyncFileData>();
					}
					descriptionOfAProduct.wu_liao.Add(new OneSyncFileData
					{
						name = baoJiaItems[k].GetComponentInChildren<Text>().text,
						url = baoJiaItems[k].url
					});
				}
			}
		}
		OneLocalImageOrVideoItem[] shiPinItems = shiPinParent.GetComponentsInChildren<OneLocalImageOrVideoItem>();
		if (shiPinItems != null)
		{
			for (int l = 0; l < shiPinItems.Length; l++)
			{
				if (!string.IsNullOrEmpty(shiPinItems[l].oneImageOrVideoUrl.fileUrl) && File.Exists(shiPinItems[l].oneImageOrVideoUrl.fileUrl))
				{
					// In the 3D category every local video is kept in shipin as a named
					// attachment. In other categories only the last one goes into the single-entry
					// video list.
					if (ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowKanDe == "3D虚拟婚礼展示")
					{
						Debug.Log($"3D板块本地视频：{shiPinItems[l].oneImageOrVideoUrl.fileUrl}");
						if (descriptionOfAProduct.shipin == null)
						{
							descriptionOfAProduct.shipin = new List<OneSyncFileData>();
						}
						descriptionOfAProduct.shipin.Add(new OneSyncFileData
						{
							name = Path.GetFileName(shiPinItems[l].oneImageOrVideoUrl.fileUrl),
							url = shiPinItems[l].oneImageOrVideoUrl.fileUrl
						});
						continue;
					}
					Debug.Log($"本地视频：{shiPinItems[l].oneImageOrVideoUrl.fileUrl}");
					if (descriptionOfAProduct.video == null)
					{
						descriptionOfAProduct.video = new List<string>();
					}
					if (descriptionOfAProduct.video.Count != 0)
					{
						descriptionOfAProduct.video.Clear();
					}
					descriptionOfAProduct.video.Add(shiPinItems[l].oneImageOrVideoUrl.fileUrl);
				}
			}
		}
		StartCoroutine(OnUpFileToServer(descriptionOfAProduct));
	}

	public void OnClickBtnUpVideo()
	{
		ExtensionFilter[] extensions = new ExtensionFilter[1]
		{
			new ExtensionFilter("视频文件", "mp4", "avi", "3gp", "flv", "mov")
		};
		// Only the 3D category accepts several videos. Elsewhere each accepted file replaces the
		// current video row.
		bool multiselect = ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowKanDe == "3D虚拟婚礼展示";
		string[] array = StandaloneFileBrowser.OpenFilePanel("上传视频", string.Empty, extensions, multiselect);
		if (array == null)
		{
			return;
		}
		for (int i = 0; i < array.Length; i++)
		{
			if (!string.IsNullOrEmpty(array[i]) && Tools.IsGreaterThan(array[i], 30f))
			{
				Debug.Log(array[i]);
				shiPinParent.gameObject.SetActive(value: true);
				shiPinParentYiQiKaiGuan.gameObject.SetActive(value: true);
				if (!multiselect)
				{
					shiPinParent.GetComponentInChildren<HorizontalLayoutGroup>().transform.DestroyChinds();
				}
				// The video row is the HorizontalLayoutGroup found under shiPinParent. That group
				// must exist, because items are parented to its transform.
				GameObject gameObject = UnityEngine.Object.Instantiate(prefabYulantu, shiPinParent.GetComponentInChildren<HorizontalLayoutGroup>().transform);
				AddVideoShowImage(gameObject, array[i]);
				gameObject.GetComponent<OneLocalImageOrVideoItem>().oneImageOrVideoUrl.fileUrl = array[i];
				IsNotShangChuanBuXianShi();
			}
		}
	}

	public void OnClickBtnUp()
	{
		ExtensionFilter[] extensions = new ExtensionFilter[1]
		{
			new ExtensionFilter("图片文件", "png", "jpg")
		};
		string[] array = StandaloneFileBrowser.OpenFilePanel("上传图片", string.Empty, extensions, multiselect: true);
		if (array != null && array.Length != 0)
		{
			string pickedPaths = string.Empty;
			for (int i = 0; i < array.Length; i++)
			{
				if (Tools.IsGreaterThan(array[i], 0.4f))
				{
					// Accepted paths are joined with tabs only for the single log line below.
					pickedPaths = pickedPaths + array[i] + "\t";
					GameObject gameObject = UnityEngine.Object.Instantiate(prefabYulantu, yulantuContent);
					OneLocalImageOrVideoItem component = gameObject.GetComponent<OneLocalImageOrVideoItem>();
					component.oneImageOrVideoUrl.url = array[i];
					component.SetImag();
				}
			}
			Debug.Log(pickedPaths);
		}
		IsNotShangChuanBuXianShi();
	}

	public void OnClickBtnFengMian()
	{
		ExtensionFilter[] extensions = new ExtensionFilter[1]
		{
			new ExtensionFilter("图片文件", "png", "jpg")
		};
		string file = Tools.SelectOneFile("选择封面图片", extensions);
		if (!string.IsNullOrEmpty(file))
		{
			Debug.Log(file);
			fengMianUrl = file;
			StartCoroutine(ASingletonObject<DownFileManager>.Instance.DownloadImage(imgFengMian, "file://" + file));
		}
	}

	public void SetYangShi()
	{
		bool is3DShow = ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowKanDe == "3D虚拟婚礼展示";
		for (int i = 0; i < objsOnAdd3DShow.Count; i++)
		{
			objsOnAdd3DShow[i].SetActive(is3DShow);
		}
	}

	public void RefreshTheInterface()
	{
		StartCoroutine(RefreshTheInterfaceI());
	}

	public IEnumerator RefreshTheInterfaceI()
	{
		yield return new WaitForEndOfFrame();
		// After waiting a frame so new children are in the hierarchy, the fitter is off for one
		// frame and then on again, which makes it recompute the content size.
		sizeFitter.enabled = false;
		yield return new WaitForEndOfFrame();
		sizeFitter.enabled = true;
	}

	public void IsNotShangChuanBuXianShi()
	{
		// StartCoroutine cannot run on an inactive object, so calls made while the panel is hidden
		// do nothing.
		if (base.gameObject.activeSelf)
		{
			StartCoroutine(IsNotShangChuanBuXianShiI());
		}
	}

	public IEnumerator IsNotShangChuanBuXianShiI()
	{
		// The two physics-step waits let items added or removed during the click take effect
		// before childCount is read.
		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();
		if (ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowKanDe == "3D虚拟婚礼展示")
		{
			// The 3D category needs a Dat item. Other categories need at least one image or one
			// video.
			btnOk.interactable = datInsItem.childCount != 0;
		}
		else
		{
			btnOk.interactable = yulantuContent.childCount != 0 || shiPinParent.GetComponentInChildren<HorizontalLayoutGroup>(true).transform.childCount != 0;
		}
		SetShiPinParentAndShiPinParentYiQiKaiGuanActive();
	}

	public IEnumerator OnUpFileToServer(DescriptionOfAProduct ms, string title = null, bool isSyncToCloud = false)
	{
		// The slider moves from 0.1 to 0.9 in fixed steps. The two end-of-frame waits after each
		// step let the panel redraw before the next blocking UploadFile call.
		ASingletonObject<CanvasSpaceOverlay>.Instance.panelDownImageOrVideo.Show();
		// title defaults to null, which appends nothing to the status text.
		ASingletonObject<CanvasSpaceOverlay>.Instance.panelDownImageOrVideo.text.text = "正在上传中..." + title;
		ASingletonObject<CanvasSpaceOverlay>.Instance.panelDownImageOrVideo.slider.value = 0.1f;
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		if (!string.IsNullOrEmpty(ms.image))
		{
			ms.image = ToServerPath(ms.image);
		}
		ASingletonObject<CanvasSpaceOverlay>.Instance.panelDownImageOrVideo.slider.value = 0.2f;
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		if (ms.images != null)
		{
			for (int i = 0; i < ms.images.Count; i++)
			{
				ms.images[i] = ToServerPath(ms.images[i]);
			}
		}
		ASingletonObject<CanvasSpaceOverlay>.Instance.panelDownImageOrVideo.slider.value = 0.3f;
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		// Only the first entry of video, file_url and mp3_url is converted, matching the
		// single-entry rule kept by OnOkPay. Every image is converted.
		if (ms.video != null && ms.video.Count != 0)
		{
			ms.video[0] = ToServerPath(ms.video[0]);
		}
		ASingletonObject<CanvasSpaceOverlay>.Instance.panelDownImageOrVideo.slider.value = 0.4f;
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		if (ms.file_url != null && ms.file_url.Count != 0)
		{
			ms.file_url[0] = ToServerPath(ms.file_url[0]);
		}
		ASingletonObject<CanvasSpaceOverlay>.Instance.panelDownImageOrVideo.slider.value = 0.5f;
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		UpSyncFiles(ms.fang_an);
		ASingletonObject<CanvasSpaceOverlay>.Instance.panelDownImageOrVideo.slider.value = 0.6f;
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		UpSyncFiles(ms.wu_liao);
		ASingletonObject<CanvasSpaceOverlay>.Instance.panelDownImageOrVideo.slider.value = 0.7f;
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		UpSyncFiles(ms.shipin);
		ASingletonObject<CanvasSpaceOverlay>.Instance.panelDownImageOrVideo.slider.value = 0.8f;
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		if (ms.mp3_url != null && ms.mp3_url.Count != 0)
		{
			ms.mp3_url[0] = ToServerPath(ms.mp3_url[0]);
		}
		ASingletonObject<CanvasSpaceOverlay>.Instance.panelDownImageOrVideo.slider.value = 0.9f;
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		// Once the description is saved, the callback gets the server reply. Unless isSyncToCloud
		// is set, attachment registration then continues with that reply's id.
		yield return ASingletonObject<NetProbably>.Instance.ShangChuanHeXiuGai(ASingletonObject<UserInfo>.Instance.accessToken, ms, delegate(OneUpBack od)
		{
			if (isSyncToCloud)
			{
				Debug.Log(ms.name + "SyncOK");
			}
			else
			{
				StartCoroutine(OnUpFangAnWuLiaoShiPin(ms, od));
			}
		});
	}

	private string ToServerPath(string path)
	{
		// A local file is uploaded under a new key and becomes "/" plus the returned key. Any
		// other value is treated as an existing remote URL, and the storageHost prefix is stripped
		// from it.
		if (File.Exists(path))
		{
			return "/" + ASingletonObject<NetProbably>.Instance.UploadFile(path, GetSaveKey(), true);
		}
		return path.Replace(storageHost, string.Empty);
	}

	private void UpSyncFiles(List<OneSyncFileData> files)
	{
		if (files == null)
		{
			return;
		}
		for (int i = 0; i < files.Count; i++)
		{
			OneSyncFileData oneSyncFileData = files[i];
			if (File.Exists(oneSyncFileData.url))
			{
				oneSyncFileData.url = "/" + ASingletonObject<NetProbably>.Instance.UploadFile(oneSyncFileData.url, GetSaveKey(), true);
				// isNewUp marks what was uploaded in this pass, so only those entries are
				// registered again in OnUpFangAnWuLiaoShiPin.
				oneSyncFileData.isNewUp = true;
			}
			else
			{
				oneSyncFileData.url = oneSyncFileData.url.Replace(storageHost, string.Empty);
			}
			// The entry is written back by index, so the change lands in the list whether
			// OneSyncFileData is a class or a struct.
			files[i] = oneSyncFileData;
		}
	}

	public IEnumerator OnUpFangAnWuLiaoShiPin(DescriptionOfAProduct ms, OneUpBack od)
	{
		// Server records queued in vids are deleted before new ones are added. The list is then
		// emptied so a later save does not delete them again.
		for (int i = 0; i < vids.Count; i++)
		{
			yield return ASingletonObject<NetProbably>.Instance.ShanChuWuLiaoDengDeng(ASingletonObject<UserInfo>.Instance.accessToken, vids[i].ToString(), delegate(string vid)
			{
				Debug.Log(vid + "删除OK");
			});
		}
		vids.Clear();
		if (ms.fang_an != null)
		{
			for (int j = 0; j < ms.fang_an.Count; j++)
			{
				if (ms.fang_an[j].isNewUp)
				{
					// Each newly uploaded attachment is registered against the saved entry id from
					// od. The type code depends on the list: "1" for fang_an, "2" for wu_liao, "3"
					// for shipin.
					yield return ASingletonObject<NetProbably>.Instance.ShangChuanWuLiaoDengDeng(ASingletonObject<UserInfo>.Instance.accessToken, ms.fang_an[j].name, "/" + ms.fang_an[j].url, "1", od.data.id.ToString(), null);
				}
			}
		}
		if (ms.wu_liao != null)
		{
			for (int k = 0; k < ms.wu_liao.Count; k++)
			{
				if (ms.wu_liao[k].isNewUp)
				{
					yield return ASingletonObject<NetProbably>.Instance.ShangChuanWuLiaoDengDeng(ASingletonObject<UserInfo>.Instance.accessToken, ms.wu_liao[k].name, "/" + ms.wu_liao[k].url, "2", od.data.id.ToString(), null);
				}
			}
		}
		if (ms.shipin != null)
		{
			for (int l = 0; l < ms.shipin.Count; l++)
			{
				if (ms.shipin[l].isNewUp)
				{
					yield return ASingletonObject<NetProbably>.Instance.ShangChuanWuLiaoDengDeng(ASingletonObject<UserInfo>.Instance.accessToken, ms.shipin[l].name, "/" + ms.shipin[l].url, "3", od.data.id.ToString(), null);
				}
			}
		}
		yield return new WaitForEndOfFrame();
		ASingletonObject<CanvasSpaceOverlay>.Instance.panelDownImageOrVideo.Hide();
		if (isBiaJi)
		{
			ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("修改成功");
		}
		else
		{
			ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("上传成功");
		}
		if (ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.isBenDi)
		{
			// When the local-upload list is on display, it is reloaded so the saved entry appears.
			ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.GetShangChuanBenDi(null, null, null, null, null, null);
		}
		Hide();
	}

	public string GetSaveKey()
	{
		// Key is serverFolder, a twelve-digit minute timestamp and a hyphenated GUID. The GUID
		// keeps two uploads in the same minute from sharing a key.
		return string.Format("{0}{1}{2}", serverFolder, DateTime.Now.ToString("yyyyMMddHHmm"), Guid.NewGuid());
	}

	public void ChickedAndDelete(string p, List<OneImageOrVideoUrl> loo)
	{
		// Only the folder's top level is scanned. Files whose name without extension is FengMian
		// are kept whatever their extension, and any other file must match one entry's url,
		// fileUrl or xmlUrl exactly.
		FileInfo[] files = new DirectoryInfo(p).GetFiles();
		for (int i = 0; i < files.Length; i++)
		{
			if (Path.GetFileNameWithoutExtension(files[i].Name) == "FengMian")
			{
				continue;
			}
			bool isListed = false;
			for (int j = 0; j < loo.Count; j++)
			{
				if (loo[j].url == files[i].Name || loo[j].fileUrl == files[i].Name || loo[j].xmlUrl == files[i].Name)
				{
					isListed = true;
					break;
				}
			}
			if (!isListed)
			{
				files[i].Delete();
			}
		}
	}

	public void OnShow(string title, Texture fengMian, string fengMianUrl, List<OneImageOrVideoUrl> ones)
	{
		inputName.text = title;
		imgFengMian._defaultTexture = fengMian;
		this.fengMianUrl = fengMianUrl;
		// Entries with a fileUrl go to the video row and the rest to the image grid. Each entry
		// object is shared with its item and gets objImage pointing back at the item.
		for (int i = 0; i < ones.Count; i++)
		{
			GameObject gameObject;
			if (string.IsNullOrEmpty(ones[i].fileUrl))
			{
				gameObject = UnityEngine.Object.Instantiate(prefabYulantu, yulantuContent);
			}
			else
			{
				shiPinParent.gameObject.SetActive(value: true);
				gameObject = UnityEngine.Object.Instantiate(prefabYulantu, shiPinParent.GetComponentInChildren<HorizontalLayoutGroup>().transform);
				AddVideoShowImage(gameObject, ones[i].fileUrl);
			}
			if (!string.IsNullOrEmpty(ones[i].xmlUrl))
			{
				// Entries with a Dat file show the fixed Dat texture instead of an image preview.
				gameObject.GetComponent<DisplayUGUI>()._defaultTexture = ASingletonObject<CanvasSpaceOverlay>.Instance.panelFileList.texDat;
			}
			ones[i].objImage = gameObject;
			gameObject.GetComponent<OneLocalImageOrVideoItem>().oneImageOrVideoUrl = ones[i];
		}
		StartCoroutine(ASingletonObject<DownFileManager>.Instance.DownImgs(ones, false, null, "file://"));
	}

	public void OnShow(string title, Texture fengMian, DescriptionOfAProduct pppo)
	{
		nowDescriptionOfAProduct = pppo;
		// Each tag dropdown selects the option whose text matches the loaded value. This needs the
		// options filled by OnEnable; with no match the value stays at 0, the placeholder.
		for (int i = 0; i < dropColor.options.Count; i++)
		{
			if (dropColor.options[i].text == pppo.color)
			{
				dropColor.value = i;
				break;
			}
		}
		for (int j = 0; j < dropStyle.options.Count; j++)
		{
			if (dropStyle.options[j].text == pppo.style)
			{
				dropStyle.value = j;
				break;
			}
		}
		for (int k = 0; k < dropHuanJing.options.Count; k++)
		{
			if (dropHuanJing.options[k].text == pppo.protuct_sur)
			{
				dropHuanJing.value = k;
				break;
			}
		}
		for (int l = 0; l < dropZhiXing.options.Count; l++)
		{
			if (dropZhiXing.options[l].text == pppo.Product_people)
			{
				dropZhiXing.value = l;
				break;
			}
		}
		inputName.text = title;
		imgFengMian._defaultTexture = fengMian;
		if (pppo.images != null)
		{
			for (int m = 0; m < pppo.images.Count; m++)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(prefabYulantu, yulantuContent);
				OneLocalImageOrVideoItem component = gameObject.GetComponent<OneLocalImageOrVideoItem>();
				component.oneImageOrVideoUrl.url = pppo.images[m];
				component.SetImag(pppo.images[m]);
			}
		}
		if (pppo.file_url != null && pppo.file_url.Count != 0)
		{
			// Loaded Dat and music rows keep their server path as url and get a fixed label
			// instead of a file name.
			GameObject datRow = UnityEngine.Object.Instantiate(prefabCeHuaWuLiaoItem, datInsItem.transform);
			datRow.GetComponent<OneUpWenDangItem>().url = pppo.file_url[0];
			datRow.GetComponentInChildren<Text>().text = "Dat文件";
			datRow.GetComponent<RectTransform>().anchorMin = Vector2.zero;
			datRow.GetComponent<RectTransform>().anchorMax = Vector2.one;
		}
		if (pppo.mp3_url != null && pppo.mp3_url.Count != 0)
		{
			GameObject musicRow = UnityEngine.Object.Instantiate(prefabCeHuaWuLiaoItem, musicInsItem.transform);
			musicRow.GetComponent<OneUpWenDangItem>().url = pppo.mp3_url[0];
			musicRow.GetComponentInChildren<Text>().text = "音乐文件";
			musicRow.GetComponent<RectTransform>().anchorMin = Vector2.zero;
			musicRow.GetComponent<RectTransform>().anchorMax = Vector2.one;
		}
		if (pppo.fang_an != null && pppo.fang_an.Count != 0)
		{
			for (int n = 0; n < pppo.fang_an.Count; n++)
			{
				OneSyncFileData oneSyncFileData = pppo.fang_an[n];
				if (!string.IsNullOrEmpty(oneSyncFileData.url))
				{
					GameObject fangAnRow = UnityEngine.Object.Instantiate(prefabCeHuaWuLiaoItem, ceHuaParent);
					fangAnRow.GetComponent<OneUpWenDangItem>().url = oneSyncFileData.url;
					fangAnRow.GetComponentInChildren<Text>().text = oneSyncFileData.name;
				}
			}
			// Rows are added, so the fitter is refreshed once per non-empty document list.
			RefreshTheInterface();
		}
		if (pppo.wu_liao != null && pppo.wu_liao.Count != 0)
		{
			for (int p = 0; p < pppo.wu_liao.Count; p++)
			{
				OneSyncFileData oneSyncFileData = pppo.wu_liao[p];
				if (!string.IsNullOrEmpty(oneSyncFileData.url))
				{
					GameObject wuLiaoRow = UnityEngine.Object.Instantiate(prefabCeHuaWuLiaoItem, baoJiaParent);
					wuLiaoRow.GetComponent<OneUpWenDangItem>().url = oneSyncFileData.url;
					wuLiaoRow.GetComponentInChildren<Text>().text = oneSyncFileData.name;
				}
			}
			RefreshTheInterface();
		}
		if (pppo.shipin != null && pppo.shipin.Count != 0)
		{
			for (int q = 0; q < pppo.shipin.Count; q++)
			{
				OneSyncFileData oneSyncFileData = pppo.shipin[q];
				if (!string.IsNullOrEmpty(oneSyncFileData.url))
				{
					shiPinParent.gameObject.SetActive(value: true);
					shiPinParentYiQiKaiGuan.gameObject.SetActive(value: true);
					GameObject shiPinRow = UnityEngine.Object.Instantiate(prefabYulantu, shiPinParent.GetComponentInChildren<HorizontalLayoutGroup>().transform);
					AddVideoShowImage(shiPinRow, oneSyncFileData.url);
					shiPinRow.GetComponent<OneLocalImageOrVideoItem>().oneImageOrVideoUrl.fileUrl = oneSyncFileData.url;
				}
			}
		}
		if (pppo.video != null && pppo.video.Count != 0)
		{
			// Only the first loaded video is shown. The true flag finds the row even while
			// shiPinParent is inactive, and the visibility helper then shows it.
			GameObject videoRow = UnityEngine.Object.Instantiate(prefabYulantu, shiPinParent.GetComponentInChildren<HorizontalLayoutGroup>(true).transform);
			SetShiPinParentAndShiPinParentYiQiKaiGuanActive();
			videoRow.GetComponent<OneLocalImageOrVideoItem>().oneImageOrVideoUrl.fileUrl = pppo.video[0];
			AddVideoShowImage(videoRow, pppo.video[0]);
		}
	}

	public void OnDeleteOneItem(OneImageOrVideoUrl one)
	{
		// Keeps the loaded description in step with deleted preview items, so OnOkPay does not
		// resubmit them. For a new entry there is nothing to update.
		if (nowDescriptionOfAProduct != null)
		{
			if (!string.IsNullOrEmpty(one.url) && nowDescriptionOfAProduct.images != null)
			{
				nowDescriptionOfAProduct.images.Remove(one.url);
			}
			if (!string.IsNullOrEmpty(one.fileUrl))
			{
				if (nowDescriptionOfAProduct.video != null)
				{
					nowDescriptionOfAProduct.video.Clear();
				}
				if (nowDescriptionOfAProduct.shipin != null)
				{
					for (int i = 0; i < nowDescriptionOfAProduct.shipin.Count; i++)
					{
						OneSyncFileData oneSyncFileData = nowDescriptionOfAProduct.shipin[i];
						if (oneSyncFileData.url == one.fileUrl)
						{
							// A removed attachment's id is queued in vids so its server record is
							// deleted after the next save. Only the first shipin entry with that
							// url is removed.
							vids.Add(oneSyncFileData.id);
							nowDescriptionOfAProduct.shipin.Remove(nowDescriptionOfAProduct.shipin[i]);
							break;
						}
					}
				}
			}
			if (!string.IsNullOrEmpty(one.xmlUrl) && nowDescriptionOfAProduct.file_url != null)
			{
				nowDescriptionOfAProduct.file_url.Clear();
			}
		}
	}

	public void OnDeleteOneUpWenDangItem(OneUpWenDangItem de)
	{
		if (nowDescriptionOfAProduct == null)
		{
			return;
		}
		// Checks file_url, then fang_an, then wu_liao, and stops at the first match. mp3_url is
		// reached only when none of these held the url.
		if (nowDescriptionOfAProduct.file_url != null && nowDescriptionOfAProduct.file_url.Count != 0 && nowDescriptionOfAProduct.file_url[0] == de.url)
		{
			nowDescriptionOfAProduct.file_url.Clear();
			return;
		}
		if (nowDescriptionOfAProduct.fang_an != null)
		{
			for (int i = 0; i < nowDescriptionOfAProduct.fang_an.Count; i++)
			{
				OneSyncFileData oneSyncFileData = nowDescriptionOfAProduct.fang_an[i];
				if (oneSyncFileData.url == de.url)
				{
					vids.Add(oneSyncFileData.id);
					nowDescriptionOfAProduct.fang_an.Remove(nowDescriptionOfAProduct.fang_an[i]);
					return;
				}
			}
		}
		if (nowDescriptionOfAProduct.wu_liao != null)
		{
			for (int j = 0; j < nowDescriptionOfAProduct.wu_liao.Count; j++)
			{
				OneSyncFileData oneSyncFileData = nowDescriptionOfAProduct.wu_liao[j];
				if (oneSyncFileData.url == de.url)
				{
					vids.Add(oneSyncFileData.id);
					nowDescriptionOfAProduct.wu_liao.Remove(nowDescriptionOfAProduct.wu_liao[j]);
					return;
				}
			}
		}
		if (nowDescriptionOfAProduct.mp3_url != null)
		{
			for (int k = 0; k < nowDescriptionOfAProduct.mp3_url.Count; k++)
			{
				if (nowDescriptionOfAProduct.mp3_url[k] == de.url)
				{
					nowDescriptionOfAProduct.mp3_url.Remove(nowDescriptionOfAProduct.mp3_url[k]);
				}
			}
		}
	}

	public void SetShiPinParentAndShiPinParentYiQiKaiGuanActive()
	{
		// The true flag finds the row even while hidden. Both video containers are shown exactly
		// when the row has at least one child.
		bool hasVideo = shiPinParent.GetComponentInChildren<HorizontalLayoutGroup>(true).transform.childCount != 0;
		shiPinParent.gameObject.SetActive(hasVideo);
		shiPinParentYiQiKaiGuan.gameObject.SetActive(hasVideo);
	}

	public void AddVideoShowImage(GameObject obj, string url)
	{
		MediaPlayer mediaPlayer = obj.AddComponent<MediaPlayer>();
		obj.GetComponent<DisplayUGUI>()._mediaPlayer = mediaPlayer;
		// The player is tried in order on a local file, a cached copy under
		// DownFileManager.savePath, and finally the URL itself. In the last case a download into
		// the cache starts, so the next showing finds the cached copy.
		if (File.Exists(url))
		{
			mediaPlayer.OpenVideoFromFile(MediaPlayer.FileLocation.RelativeToStreamingAssetsFolder, url, false);
			return;
		}
		string savedPath = ASingletonObject<DownFileManager>.Instance.savePath + '/' + Path.GetFileName(url);
		if (File.Exists(savedPath))
		{
			mediaPlayer.OpenVideoFromFile(MediaPlayer.FileLocation.RelativeToStreamingAssetsFolder, savedPath, false);
			return;
		}
		mediaPlayer.OpenVideoFromFile(MediaPlayer.FileLocation.AbsolutePathOrURL, url, false);
		StartCoroutine(ASingletonObject<DownFileManager>.Instance.DownAFile(url, savedPath));
	}

	public void OnDisable()
	{
		// Every use of the panel starts clean: edit state, picked paths, queued ids and all item
		// children are reset.
		fengMianUrl = null;
		nowDescriptionOfAProduct = null;
		isBiaJi = false;
		vids.Clear();
		strBianJiOldFullName = string.Empty;
		inputName.text = string.Empty;
		imgFengMian._defaultTexture = null;
		shiPinParent.gameObject.SetActive(value: false);
		shiPinParentYiQiKaiGuan.gameObject.SetActive(value: false);
		dropColor.ClearOptions();
		dropStyle.ClearOptions();
		dropHuanJing.ClearOptions();
		dropZhiXing.ClearOptions();
		datInsItem.DestroyChinds();
		musicInsItem.DestroyChinds();
		ceHuaParent.DestroyChinds();
		baoJiaParent.DestroyChinds();
		shiPinParent.GetComponentInChildren<HorizontalLayoutGroup>(true).transform.DestroyChinds();
		yulantuContent.DestroyChinds();
		// Takes out the placeholder that OnEnable inserted into the shared lists, so those lists
		// leave as they came and the next enable inserts it exactly once.
		if (ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowOneReturnedData.data.color[0] == "无")
		{
			ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowOneReturnedData.data.color.RemoveAt(0);
		}
		if (ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowOneReturnedData.data.style[0] == "无")
		{
			ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowOneReturnedData.data.style.RemoveAt(0);
		}
		if (ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowOneReturnedData.data.protuct_sur[0] == "无")
		{
			ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowOneReturnedData.data.protuct_sur.RemoveAt(0);
		}
		if (ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowOneReturnedData.data.Product_people[0] == "无")
		{
			ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowOneReturnedData.data.Product_people.RemoveAt(0);
		}
	}
}
