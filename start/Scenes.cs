// The host's part that scene files play in Unity: which root objects each scene holds. Types are named as strings so
// that a scene declares what is in the build; the stand-in fills each component's serialized fields when it loads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace StartProgram
{
	public static class Scenes
	{
		public const string First = "StartMobileHorizontal";

		static readonly string[] persistent =
		{
			"DontDestroyOnLoadObject", "UserInfo", "NetProbably", "GameManager", "DiversionRate", "SceneLoadManager",
			"AddressData", "PauseCheckResetLogin", "Interaction", "DeviceModel", "GraphicsDevice", "PermissionsManager",
			"InputManager", "HotUpdate", "NotificationManager", "DownFileManager", "ShuiYinStyleManager",
			"VersionController", "ToUpLoad.AssetBundle.AssetsPath", "AssetLoad", "CheckSrollRect", "FirstSceneText",
		};

		/// <summary> The panels a scene shows from the start; every other panel waits until the code shows it. </summary>
		static readonly string[] shownAtStart = { "PanelLogin", "PanelMainMenu", "PanelGeRenZhongXin", "PanelDesign", "PanelDesignTop", "PanelDesignLeft", "PanelDesignRight" };

		public static void Declare()
		{
			Type panel = Find("APanelUniversal"), panelOnEnable = Find("APanelUniversalOnEnable");
			// The default venue's anchors, one of each as its prefab holds them but two runways; a runway's 6, 8 and 10 road points; the
			// one-click slots; the pager's nine page buttons.
			SceneFiller.ElementCount = f => f.DeclaringType == typeof(SceneEmissionRecord) && f.FieldType == typeof(List<GameObject>) ? (f.Name == "ttai" ? 2 : 1)
				: f.DeclaringType == typeof(QuickSetObj) ? int.Parse(f.Name.Substring("listpoint".Length))
				: f.DeclaringType == typeof(QuickSet) ? quickSetItems.Length : f.DeclaringType == typeof(PanelPageManager) && f.Name.StartsWith("Nine") ? 9 : 0;
			// The library panel takes its drag components only when the code adds them (its mini-window).
			SceneFiller.Holds = (go, t) => !(t == typeof(UIDragObjectUGUI) && go.GetComponents<PanelKanTu2>().Length > 0);
			SceneFiller.StartsHidden = t => (panel.IsAssignableFrom(t) || panelOnEnable.IsAssignableFrom(t)) && !shownAtStart.Contains(t.Name);
			// As the scenes are made: a button carries its label, a panel its background image, the download manager its folder.
			SceneFiller.Filled = c =>
			{
				if (c is Button && !c.GetComponent<Text>()) c.gameObject.AddComponent<Text>();
				if ((panel.IsInstanceOfType(c) || panelOnEnable.IsInstanceOfType(c)) && !c.GetComponent<Graphic>()) c.gameObject.AddComponent<Image>();
				// A catalogue tile's first text is its name label.
				if (c is OneMuLuItem tile) tile.textName.transform.SetAsFirstSibling();
				// The payment panel's plan, top-up and direct-purchase toggles are one group: one choice at a time.
				if (c.GetType().Name == "PanelZhiFuBegin")
				{
					ToggleGroup group = c.gameObject.AddComponent<ToggleGroup>();
					foreach (string f in new[] { "togYueHuiYuan", "togNianHuiYuan", "togChongZhi1", "togChongZhi2", "togZhiJieZhiFu" }) ((Toggle)c.GetType().GetField(f).GetValue(c)).group = group;
				}
				// The coupons panel's claim button waits hidden until the panel finds a coupon not yet held.
				if (c.GetType().Name == "PanelYouHuiQuanGuanLi") ((Button)c.GetType().GetField("btnLingQuan").GetValue(c)).gameObject.SetActive(false);
				if (c.GetType().Name == "PanelSaoYiSao") c.gameObject.AddComponent(Find("ScanQRCode"));
				if (c.GetType().Name == "DownFileManager") c.GetType().GetField("savePath").SetValue(c, Application.persistentDataPath);
				// A file row offers the download until the code shows the update button or changes the label.
				if (c is OneFileForListItem row)
				{
					row.btnUpFile.gameObject.SetActive(false);
					row.btnOpenOrDownFile.text = "下载文件";
				}
				Design(c);
				// The library: its buttons read as OnReset leaves them, its swipe turns the pager's pages.
				if (c is PanelKanTu2 k)
				{
					k.OnReset();
					SlideLeftAndRightToTurnPages s = c.gameObject.AddComponent<SlideLeftAndRightToTurnPages>();
					s.LeftBtn = k.pageManager.LeftBtn;
					s.RightBtn = k.pageManager.RightBtn;
					// The hidden-items window: its category buttons, named by their BG/TextName labels, and its close button on its
					// title, hidden until the window opens.
					foreach (Button category in new[] { k.btnOnShowUserHideItem3D, k.btnOnShowUserHideItemTu, k.btnOnShowUserHideItemShiPin, k.btnOnShowUserHideItemSheJi })
					{
						UnityEngine.Object.DestroyImmediate(category.GetComponent<Text>());
						GameObject bg = Child(category, "BG");
						bg.transform.SetAsFirstSibling();
						Child(bg.transform, "TextName").AddComponent<Text>();
						// Its selection mark, whose name the code sets to "Select" or "0".
						category.targetGraphic = Child(category, "0").AddComponent<Image>();
						category.transform.SetParent(k.onShowHideTitle.transform, false);
					}
					k.btnOnShowUserHideItemClose.transform.SetParent(k.onShowHideTitle.transform, false);
					k.selectHideItem.SetActive(false);
					k.onShowHideTitle.SetActive(false);
				}
				// The personal centre's 找回 opens the library's hidden-items window.
				if (c is PanelSettingGeRenZhongXin centre) centre.btnZhaoHui.onClick.AddListener(() => CanvasSpaceOverlay.Instance.panelKanTu2.OnShowUserHideItem());
				// The right-click menu's prefab holds its AMenu and its own item; like a prefab, it is out of the scene's active objects.
				if (c is CanvasSpaceOverlay overlay)
				{
					GameObject prefabs = Child(overlay, "prefabs");
					prefabs.SetActive(false);
					overlay.prefabRightChickMenu.transform.SetParent(prefabs.transform, false);
					overlay.prefabRightChickMenu.AddComponent<AMenu>().prefabItem = Child(overlay.prefabRightChickMenu.transform, "prefabItem").AddComponent<OneContextMenuItem>();
				}
				// A page button carries its number.
				if (c is PanelPageManager pm) for (int i = 0; i < pm.NineBtn.Length; i++) pm.NineText[i].transform.SetParent(pm.NineBtn[i].transform, false);
				// The viewer's side buttons show through the images of their "more functions" twins, which take the same clicks.
				if (c is PanelkanTu3 v)
				{
					v.btnDownShiGong.targetGraphic = v.btnDownShiGongGengDuoGongNeng.targetGraphic;
					v.btnDing.targetGraphic = v.btnDingGengDuoGongNeng.targetGraphic;
					v.btnShouCang.targetGraphic = v.btnShouCangGengDuoGongNeng.targetGraphic;
					v.btnXiangGuan.targetGraphic = v.btnXiangGuanGengDuoGongNeng.targetGraphic;
					// The viewer's first child is its body, which holds the thumbnail strip.
					GameObject body = Child(v, "body");
					body.transform.SetAsFirstSibling();
					v.scrollButtom.transform.SetParent(body.transform, false);
				}
				// The player's controls and its media events, wired in the scene; the video's name bar holds its back mark.
				if (c is PanelBoFangQi b)
				{
					Child(b.objTextVideoName.transform, "imgFanHui").SetActive(false);
					b.btnPlay.onClick.AddListener(b.OnClickBtnPlay);
					b.btnQuanPing.onClick.AddListener(b.OnClickBtnQuanPing);
					b.media.Events.AddListener(b.OnEventsMedia);
					b.sliderJinDu.AddTriggersListener(EventTriggerType.PointerUp, b.SetVideoJinDu);
				}
				// Favourite albums: the edit button's label, the view-all button heads the album list; an album's delete
				// button and name field wait for edit mode.
				if (c is PanelShouCang sc)
				{
					sc.btnBianJiZhuanji.GetComponent<Text>().text = "编辑专辑";
					sc.btnKanQuanBuShouCang.transform.SetParent(sc.prefabItemParent, false);
				}
				if (c is OneShouCangItem album)
				{
					album.btnDelete.gameObject.SetActive(false);
					album.input.interactable = false;
				}
				// The privacy agreement's text names the two agreements as links.
				if (c is PanelPrivacyAuthority privacy) privacy.content.text = "<link=\"用户协议\">用户协议</link>和<link=\"隐私政策\">隐私政策</link>";
				// The watermark fonts the scene lists (the fonts themselves are blank placeholders here).
				if (c is ShuiYinStyleManager w) w.fonts.AddRange(new[] { "黑体", "宋体" }.Select(n => new OneFont { name = n, font = new Font { name = n } }));
				// The 3D show panel starts hidden, its roaming speed reading 1X; OpenScene looks through the main camera.
				if (c is PanelLiCheng l)
				{
					l.textManYouSuDu.text = "1X";
					l.gameObject.SetActive(false);
				}
				if (c is OpenScene o) o.mCamera = Camera.main;
			};
			// The build ships these folders in StreamingAssets: the code lists and moves works into them, caches opened designs and
			// watched videos, and opens the document folders, without making them.
			foreach (string folder in new[] { "LocalWork", "LocalWorkBackup", "AssetBundles/Dat", "Temp/WhileWatching", "OfficeDocuments", "PreparationForMarriage" }) Directory.CreateDirectory(Path.Combine(Application.streamingAssetsPath, folder));
			SceneManager.Declare("StartMobileHorizontal", Start);
			SceneManager.Declare("StartMobileVertical", Start);
			SceneManager.Declare("MainMobile", () =>
			{
				// The 3D show panel carries OpenScene and the MainScene an opened design's venue goes under: opening a design shows
				// the panel, closing the panel undoes the design.
				GameObject show = Root("panelLiCheng", "PanelLiCheng", "OpenScene");
				show.transform.SetParent(Root("CanvasSpaceOverlay", "Canvas", "CanvasScaler", "CanvasSpaceOverlay").transform, false);
				Root("MainScene").transform.SetParent(show.transform, false);
				Root("CanvasSpaceCamera", "Canvas", "CanvasSpaceCamera");
				Root("ParticleHua", "ParticleHua");
				Root("SceneSwitch", "SceneSwitch");
				Root("Main Camera", "Camera").tag = "MainCamera";
			});
			SceneManager.Declare("Design", () =>
			{
				Root("CanvasDesign", "Canvas", "CanvasScaler", "CanvasDesign");
				Root("DesignSceneManager", "DesignSceneManager", "TopUI", "UIView", "UIRight", "UILeft", "ShowLine", "Lock",
					"UIManager", "QuickSet", "DealWithTheQuickSet", "DeleteAllUI", "AllDats", "StaticData",
					"FloatWindows", "MoveTopView");
				Root("Design Camera", "Camera", "MoveDesign", "BrushManager");
			});
		}

		static readonly string[] steps = { "舞台", "T台", "背景", "背景花", "路引", "路引花", "桌椅", "桌花", "交接区", "吊顶", "侧面灯光", "舞台灯光" };
		static readonly ObjectData.MeshType[] stepTypes = { ObjectData.MeshType.Stage, ObjectData.MeshType.TStage, ObjectData.MeshType.Back_FinishedLow,
			ObjectData.MeshType.Flower_Bg, ObjectData.MeshType.Road, ObjectData.MeshType.Flower_Road, ObjectData.MeshType.Table, ObjectData.MeshType.Flower_Table,
			ObjectData.MeshType.Transtion, ObjectData.MeshType.Ider_Air, ObjectData.MeshType.Light, ObjectData.MeshType.Light };
		static readonly string[] quickSetItems = { "item_bg", "item_wutai", "item_ttai", "item_Road", "item_table", "item_zhuohua", "item_diaoding_bk",
			"item_cemiandengguang", "item_wutaidengguang", "item_bgFlower", "item_RoadFlower", "item_jiaoJieQu" };

		/// <summary> What the design screens' scene sets in the inspector: template toggles, the one-click steps and slots, the category buttons, the trial's gated tools. </summary>
		static void Design(Component c)
		{
			if (c is PanelChooseDesign choose)
				for (int i = 0; i < 3; i++) Child(choose.togGroupSelectType, i.ToString()).AddComponent<Toggle>();
			if (c is PanelDesignLeft left)
				foreach ((Button button, string key, string smallKey) in new[] { (left.btnJiuDianChangJing, "酒店场景", ""), (left.btnDuLiBeiJing, "背景", "独立背景"),
					(left.btnChengTaoBeiJing, "背景", "成套背景"), (left.btnWuTaiTTai, "舞台", "主舞台"), (left.btnHuaYiSheJi, "背景花", ""), (left.btnLuYin, "路引", ""),
					(left.btnZhuoYi, "桌椅", ""), (left.btnJiaoJieQu, "交接区", ""), (left.btnDaoJvKu, "道具库", ""), (left.btnDaoJvQiXie, "道具器械", ""),
					(left.btnDengGuang, "侧面灯光", ""), (left.btnRenWu, "人物", "") })
				{
					OneGetDataButton category = button.gameObject.AddComponent<OneGetDataButton>();
					category.key = key;
					category.smallKey = smallKey;
				}
			// The trial's members-only tools: those that src wires to nothing else.
			if (c is CanvasDesign design)
			{
				PanelDesignTop top = design.panelDesign.panelDesignTop;
				design.isVipFunctions.AddRange(new[] { top.btnXinJian, top.btnDaKai, top.btnBaoCun, top.btnDaoChu, top.btnTiHuan, top.btnCheHui, top.btnQuanXuan,
					top.btnJieTu, top.btnQingKong, top.btnChangJingLiangDu, top.btnDengGuangSheZhi, top.btnFenWeiSheZhi, top.btnQiFenTiYan, top.btnWenZi,
					top.btnShiTuQieHuan, top.btnSuoDing, top.btnGongChengXinxi, top.btnQuanPingBianJi, design.panelDesign.panelDesignLeft.btnBenDiShangChuan,
					design.panelDesign.panelDesignLeft.btnSuoDing });
			}
			if (c is UIItem item)
			{
				item.go_btn_collect.AddComponent<IfDoCollection>();
				item.target = null;
			}
			if (c is QuickSet quickSet)
				for (int i = 0; i < quickSetItems.Length; i++) quickSet.items[i].name = quickSetItems[i];
			if (c is PanelZhiNengSheJi z)
			{
				Transform options = Child(z, "options").transform;
				z.btnColor.transform.SetParent(options, false);
				z.btnSelectNum.transform.SetParent(options, false);
				z.listBtnSheJiBuZhou = new[] { z.btnWuTai, z.btnTTai, z.btnZhuBeiJing, z.btnZhuBeiJingHua, z.btnLuYin, z.btnLuYinHua, z.btnZhuoYi, z.btnZhuoHua,
					z.btnJiaoJieQu, z.btnDiaoDing, z.btnCeMianDengGuang, z.btnWuTaiDengGuang };
				for (int i = 0; i < steps.Length; i++)
				{
					GameObject step = z.listBtnSheJiBuZhou[i].gameObject;
					Child(step.transform, "onSelectShow").transform.SetAsFirstSibling();
					step.AddComponent<TMPro.TextMeshProUGUI>().text = steps[i];
					step.AddComponent<OneGetDatsButton>().key = steps[i];
					UISelectType select = step.AddComponent<UISelectType>();
					select.meshType = stepTypes[i];
					select.iswutaidengguang = i == steps.Length - 1;
				}
			}
		}

		static GameObject Child(Component parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent.transform, false);
			return go;
		}

		static void Start()
		{
			GameObject keep = Root("DontDestroyOnLoadObject", persistent);
			Root("CanvasShow", "Canvas", "CanvasScaler", "CanvasShow").transform.SetParent(keep.transform, false);
			Root("ButtomParticle", "ButtomParticle").transform.SetParent(keep.transform, false);
			Root("IngameDebugConsole", "Canvas", "IngameDebugConsole.DebugLogManager", "DebugManager").transform.SetParent(keep.transform, false);
			// The event system that gives the pointer's and the selection's events, kept across scenes.
			Root("EventSystem", "EventSystem").transform.SetParent(keep.transform, false);
			Root("CanvasStart", "Canvas", "CanvasScaler", "CanvasStart");
			Root("DetectionSpaceHint", "DetectionSpaceHint");
		}

		/// <summary> A root object with the components of those names that are in the build. </summary>
		public static GameObject Root(string name, params string[] types)
		{
			GameObject go = new GameObject(name);
			foreach (Type t in types.Select(Find).Where(t => t != null)) go.AddComponent(t);
			return go;
		}

		public static Type Find(string name)
		{
			return Type.GetType(name + ", Assembly-CSharp") ?? typeof(GameObject).Assembly.GetTypes().FirstOrDefault(t => t.Name == name);
		}
	}
}
