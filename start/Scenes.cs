// The host's part that scene files play in Unity: which root objects each scene holds. Types are named as strings so
// that a scene declares what is in the build; the stand-in fills each component's serialized fields when it loads.
using System;
using System.Linq;
using UnityEngine;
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
		static readonly string[] shownAtStart = { "PanelLogin", "PanelMainMenu", "PanelDesign", "PanelDesignTop", "PanelDesignLeft", "PanelDesignRight" };

		public static void Declare()
		{
			Type panel = Find("APanelUniversal"), panelOnEnable = Find("APanelUniversalOnEnable");
			SceneFiller.StartsHidden = t => (panel.IsAssignableFrom(t) || panelOnEnable.IsAssignableFrom(t)) && !shownAtStart.Contains(t.Name);
			// As the scenes are made: a button carries its label, a panel its background image.
			SceneFiller.Filled = c =>
			{
				if (c is Button && !c.GetComponent<Text>()) c.gameObject.AddComponent<Text>();
				if ((panel.IsInstanceOfType(c) || panelOnEnable.IsInstanceOfType(c)) && !c.GetComponent<Graphic>()) c.gameObject.AddComponent<Image>();
				// The payment panel's plan, top-up and direct-purchase toggles are one group: one choice at a time.
				if (c.GetType().Name == "PanelZhiFuBegin")
				{
					ToggleGroup group = c.gameObject.AddComponent<ToggleGroup>();
					foreach (string f in new[] { "togYueHuiYuan", "togNianHuiYuan", "togChongZhi1", "togChongZhi2", "togZhiJieZhiFu" }) ((Toggle)c.GetType().GetField(f).GetValue(c)).group = group;
				}
				// The coupons panel's claim button waits hidden until the panel finds a coupon not yet held.
				if (c.GetType().Name == "PanelYouHuiQuanGuanLi") ((Button)c.GetType().GetField("btnLingQuan").GetValue(c)).gameObject.SetActive(false);
				if (c.GetType().Name == "PanelSaoYiSao") c.gameObject.AddComponent(Find("ScanQRCode"));
			};
			SceneManager.Declare("StartMobileHorizontal", Start);
			SceneManager.Declare("StartMobileVertical", Start);
			SceneManager.Declare("MainMobile", () =>
			{
				Root("CanvasSpaceOverlay", "Canvas", "CanvasScaler", "CanvasSpaceOverlay");
				Root("CanvasSpaceCamera", "Canvas", "CanvasSpaceCamera");
				Root("OpenScene", "OpenScene");
				Root("ParticleHua", "ParticleHua");
				Root("SceneSwitch", "SceneSwitch");
				Root("Main Camera", "Camera").tag = "MainCamera";
			});
			SceneManager.Declare("Design", () =>
			{
				Root("CanvasDesign", "Canvas", "CanvasScaler", "CanvasDesign");
				Root("DesignSceneManager", "DesignSceneManager", "TopUI", "UIView", "UIRight", "UILeft", "ShowLine", "Lock",
					"UIManager", "QuickSet", "DealWithTheQuickSet", "DeleteAllUI", "AllDats", "StaticData", "BrushManager",
					"FloatWindows", "MoveTopView");
			});
		}

		static void Start()
		{
			GameObject keep = Root("DontDestroyOnLoadObject", persistent);
			Root("CanvasShow", "Canvas", "CanvasScaler", "CanvasShow").transform.SetParent(keep.transform, false);
			Root("ButtomParticle", "ButtomParticle").transform.SetParent(keep.transform, false);
			Root("IngameDebugConsole", "Canvas", "DebugManager").transform.SetParent(keep.transform, false);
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
