// The design experience (a trial for every user): enter and leave, templates, catalogue, one-click layout, editing tools.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class DesignTests
{
	/// <summary> An ordinary member logs in and enters the design experience the one way src opens it, the public 3D show's "try
	/// again" (on this mobile build the main screen's design button shows the "use a PC" panel). </summary>
	/// <returns> How many errors were logged before the design was asked for. </returns>
	static int EnterDesign(Player p)
	{
		ShowTests.OpenShow(p, "13800000001", "花海之恋");
		Assert.True(Player.Until(() => SceneManager.GetSceneByPath("Assets/Shows/huahai.unity").isLoaded));
		GameObject mainVenue = GameObject.Find("MainScene");
		int errors = EngineLoop.Errors.Count;
		Player.Click("CanvasSpaceOverlay/panelLiCheng/btnChongXinTiYan");
		Player.Click("DontDestroyOnLoadObject/CanvasShow/panelSelect/btnYes");
		// The design's default venue takes the place of the main scene's.
		Assert.True(Player.Until(() => SceneManager.GetSceneByName("Design").isLoaded && GameObject.Find("MainScene") && GameObject.Find("MainScene") != mainVenue));
		return errors;
	}

	/// <summary> Picks the first wedding template in the chooser that opens on entering the design. </summary>
	static void ChooseTemplate()
	{
		Assert.True(Player.Until(() => Player.At("CanvasSpaceOverlay/panelChooseDesign/text3").GetComponent<TMPro.TextMeshProUGUI>().text == "简约婚礼"));
		EngineLoop.Frame();
		Player.At("CanvasSpaceOverlay/panelChooseDesign/togGroupSelectType/0").GetComponent<Toggle>().isOn = true;
		Player.Click("CanvasSpaceOverlay/panelChooseDesign/btnOK");
	}

	static Transform Tile(string label)
	{
		return UIView.Self.viewNowOn.GetComponent<ScrollRect>().content.Cast<Transform>().FirstOrDefault(t => t.GetComponent<UIItem>().label.text == label);
	}

	[Fact]
	public void DesignIsEnteredAsATrialAndLeftBackToTheMainScreen()
	{
		using (Player p = new Player())
		{
			int before = EnterDesign(p);
			Assert.False(Player.At("CanvasSpaceOverlay").transform.Find("panelMain").gameObject.activeSelf);
			// A members' tool that the trial gates.
			Player.Click("CanvasDesign/panelDesign/panelDesignTop/btnQingKong");
			Assert.True(Player.At("CanvasSpaceOverlay/panelDesignVIPFunctionPrompt").activeSelf);
			Player.Click("CanvasDesign/panelDesign/panelDesignLeft/btnFanHuiZhanShi");
			Player.Click("CanvasSpaceOverlay/panelDesignExperienceOver/btnFanHuiZhanShi");
			Assert.True(Player.Until(() => !SceneManager.GetSceneByName("Design").isLoaded));
			Assert.True(Player.At("CanvasSpaceOverlay/panelMain/panelCenter").activeInHierarchy);
			Assert.Null(GameObject.Find("MainScene"));
			Assert.Null(GameObject.Find("CanvasDesign"));
			// Loaded and unloaded without an exception.
			Assert.DoesNotContain(EngineLoop.Errors.Skip(before), e => e.Contains("Exception"));
		}
	}

	[Fact]
	public void ChoosingATemplateSetsItsSkyAndFloorAndPointsToOneClickLayout()
	{
		using (Player p = new Player())
		{
			File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "sky1.png"), new Texture2D(4, 2).EncodeToPNG());
			File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "floor1.png"), new Texture2D(2, 2).EncodeToPNG());
			EnterDesign(p);
			ChooseTemplate();
			Assert.Equal(1, ASingletonObject<CanvasSpaceOverlay>.Instance.panelChooseDesign.selectedIndex);
			Assert.True(Player.Until(() => RenderSettings.skybox && RenderSettings.skybox.mainTexture && RenderSettings.skybox.mainTexture.width == 4));
			MeshRenderer floor = GameObject.Find("MainScene/Plane").GetComponent<MeshRenderer>();
			Assert.True(Player.Until(() => floor.material.mainTexture && floor.material.mainTexture.width == 2));
			Assert.True(ColorUtility.TryParseHtmlString("#D2B48C", out Color tan));
			Assert.Equal(tan, floor.material.color);
			Assert.Equal("点击一键布置开始体验吧", Player.At("CanvasSpaceOverlay/panelDesignGuide/textTiShi").GetComponent<Text>().text);
		}
	}

	[Fact]
	public void ACatalogueCategoryIsListedAndTheTileTheGuideFreesIsPlacedUnderTheMouse()
	{
		using (Player p = new Player())
		{
			EnterDesign(p);
			ChooseTemplate();
			Player.Click("CanvasDesign/panelDesign/panelDesignLeft/btnWuTaiTTai");
			Transform list = Player.At("CanvasDesign/panelDesign/panelDesignLeft/instParent").GetComponent<ScrollRect>().content;
			Assert.True(Player.Until(() => list.childCount == 3 && list.GetChild(1).GetComponent<OneDesignMuLuItem>().text.text == "中式舞台"));
			Player.Click("CanvasDesign/panelDesign/panelDesignLeft/instParent/Viewport/Content/0");
			Assert.True(Player.At("CanvasSpaceOverlay/panelDesignVIPFunctionPrompt").activeSelf);
			Player.Click("CanvasSpaceOverlay/panelDesignVIPFunctionPrompt/btnClose");
			Player.Click("CanvasDesign/panelDesign/panelDesignLeft/btnDuLiBeiJing");
			Assert.True(Player.Until(() => list.childCount == 3 && list.GetChild(0).GetComponent<OneDesignMuLuItem>().text.text == "树林背景"), string.Join(",", list.Cast<Transform>().Select(x => x.GetComponent<OneDesignMuLuItem>().text.text)));

			// The one-click stage step lists the stage catalogue and frees the template's stage from the members' badge.
			Player.Click("CanvasDesign/panelDesign/panelDesignTop/btnYiJianBuZhi");
			Assert.True(Player.Until(() => UIView.Self.viewNowOn.GetComponent<ScrollRect>().content.childCount == 3 && Tile("森系舞台").Find("imgVip") == null));
			Player.Click("CanvasDesign/panelZhiNengSheJi/btnClose");
			Tile("中式舞台").GetComponent<Button>().onClick.Invoke();
			Assert.True(Player.At("CanvasSpaceOverlay/panelDesignVIPFunctionPrompt").activeSelf);
			Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2);
			Tile("森系舞台").GetComponent<Button>().onClick.Invoke();
			Assert.True(Player.Until(() => GameObject.Find("wutai_senxi")));
			EngineLoop.Frame();
			// Nothing is hit, so the brush holds it 10 units along the ray from the design camera (at the origin) through the mouse.
			Vector3 at = GameObject.Find("wutai_senxi").transform.position;
			Assert.True(new Vector3(0f, 0f, 10.3f) == at, at.x + " " + at.y + " " + at.z);
			Assert.Null(GameObject.Find("wutai_zhongshi"));
		}
	}

	[Fact]
	public void OneClickStageStepSwapsTheStageThenTheRenderIsShownAndItsSchemeSaved()
	{
		using (Player p = new Player())
		{
			EnterDesign(p);
			ChooseTemplate();
			Player.Click("CanvasDesign/panelDesign/panelDesignTop/btnYiJianBuZhi");
			Text guide = Player.At("CanvasSpaceOverlay/panelDesignGuide/textTiShi").GetComponent<Text>();
			Assert.True(Player.Until(() => guide.text == "点击布置舞台"));
			Tile("森系舞台").GetComponent<Button>().onClick.Invoke();
			Assert.True(Player.Until(() => guide.text == "点击选择T台"));
			Assert.Equal("wutai0", DealWithTheQuickSet.Self.listwutai.Single().transform.parent.name);
			Assert.Equal("森系舞台", QuickSet.Self.items[1].label.text);
			// Each later step lists its tiles, the template's own one first and free; choosing it fills the step's slot.
			string[] chosen = { "木质T台", "树林背景", "白色花艺", "花拱路引", "白玫瑰", "白色椅套", "桌花一号", "交接区一号", "藤蔓吊顶", "暖光", "追光" };
			for (int i = 0; i < chosen.Length; i++)
			{
				Button step = CanvasDesign.Instance.panelZhiNengSheJi.listBtnSheJiBuZhou[i + 1];
				Assert.True(Player.Until(() => guide.text == "点击选择" + step.GetComponent<TMPro.TextMeshProUGUI>().text), guide.text);
				Player.Press(step);
				Assert.True(Player.Until(() => Tile(chosen[i])?.GetSiblingIndex() == 0 && Tile(chosen[i]).Find("imgVip") == null), chosen[i]);
				Player.Press(Tile(chosen[i]));
				Assert.True(Player.Until(() => QuickSet.Self.items.Any(q => q.label.text == chosen[i])), chosen[i]);
			}
			// Each of the venue's two runways keeps its ten roads and ten road flowers.
			Assert.Equal((20, 20), (DealWithTheQuickSet.Self.listRoad.Count, DealWithTheQuickSet.Self.listRoadFlower.Count));
			Assert.DoesNotContain(EngineLoop.Errors, e => e.Contains("Exception"));

			Player.Click("CanvasDesign/panelZhiNengSheJi/btnShengCheng");
			Assert.True(Player.Until(() => !SceneManager.GetSceneByName("Design").isLoaded));
			Assert.True(ASingletonObject<CanvasSpaceOverlay>.Instance.panelLiCheng.isDesignScene);
			string folder = Path.Combine(p.DataDir, "saved");
			Directory.CreateDirectory(folder);
			Environment.SetEnvironmentVariable("UNITY_STANDIN_PICK", folder);
			try { Player.Click("CanvasSpaceOverlay/panelLiCheng/btnBaoCunFangAn"); }
			finally { Environment.SetEnvironmentVariable("UNITY_STANDIN_PICK", null); }
			string saved = Path.Combine(folder, "senxi", "天机十二宫", "senxi.scene");
			Assert.True(Player.Until(() => File.Exists(saved) && new FileInfo(saved).Length == 6));
		}
	}

	[Fact]
	public void OneClickStepsEndTheirWaitWhenTheStageModelIsNoBundleAndTheVenueHasNoLeadArea()
	{
		using (Player p = new Player())
		{
			// The stage's model file on its host holds no bundle; the venue has no lead-area anchor.
			string models = Path.Combine(p.DataDir, "files", "cdn.example", "models");
			Directory.CreateDirectory(models);
			File.WriteAllText(Path.Combine(models, "wutai_senxi.dat"), "no bundle");
			Func<FieldInfo, int> count = SceneFiller.ElementCount;
			SceneFiller.ElementCount = f => f.DeclaringType == typeof(SceneEmissionRecord) && f.Name == "qiandaoqu" ? 0 : count(f);
			EnterDesign(p);
			ChooseTemplate();
			GameObject wait = CanvasShow.Instance.panelWait.gameObject;
			Player.Click("CanvasDesign/panelDesign/panelDesignTop/btnYiJianBuZhi");
			Text guide = Player.At("CanvasSpaceOverlay/panelDesignGuide/textTiShi").GetComponent<Text>();
			Assert.True(Player.Until(() => guide.text == "点击布置舞台"));
			Tile("森系舞台").GetComponent<Button>().onClick.Invoke();
			Assert.True(Player.Until(() => QuickSet.Self.items[1].label.text == "森系舞台" && !wait.activeSelf));
			Assert.Empty(DealWithTheQuickSet.Self.listwutai);
			// The runway, then the backdrop without its lead-area parts.
			foreach ((int step, string tile) in new[] { (1, "木质T台"), (2, "树林背景") })
			{
				Assert.True(Player.Until(() => guide.text == "点击选择" + CanvasDesign.Instance.panelZhiNengSheJi.listBtnSheJiBuZhou[step].GetComponent<TMPro.TextMeshProUGUI>().text));
				Player.Press(CanvasDesign.Instance.panelZhiNengSheJi.listBtnSheJiBuZhou[step]);
				Assert.True(Player.Until(() => Tile(tile)?.GetSiblingIndex() == 0 && Tile(tile).Find("imgVip") == null));
				Player.Press(Tile(tile));
			}
			Assert.True(Player.Until(() => QuickSet.Self.items[0].label.text == "树林背景" && !wait.activeSelf));
			Assert.DoesNotContain(EngineLoop.Errors, e => e.Contains("Exception"));
		}
	}

	[Fact]
	public void TheDebugConsoleAndTheSceneToolsSetFogAndLightColour()
	{
		using (Player p = new Player())
		{
			EnterDesign(p);
			Player.Type("DontDestroyOnLoadObject/IngameDebugConsole/commandInputField", "rs14 42");
			Assert.Equal(42f, RenderSettings.fogStartDistance);
			// The dump shows the colour the console set.
			Player.Type("DontDestroyOnLoadObject/IngameDebugConsole/commandInputField", "rs16 (1,0,0,1)");
			Action<LogType, string> sink = Debug.Sink;
			string dump = "";
			Debug.Sink = (type, text) => dump += text;
			try { Player.Type("DontDestroyOnLoadObject/IngameDebugConsole/commandInputField", "rs"); }
			finally { Debug.Sink = sink; }
			Assert.Contains("fogColor: RGBA(1.000, 0.000, 0.000, 1.000)\n", dump);

			// Tools a placed model's prefab carries: a fog setting kept while it stands, a light cycling random colours.
			GameObject model = new GameObject("model");
			model.AddComponent<FogStartDistanceSet>().fogStartDistance = 15f;
			Light light = new GameObject("light").AddComponent<Light>();
			light.transform.SetParent(model.transform);
			model.AddComponent<LightRandomColor>().objData = model.AddComponent<ObjectData>();
			EngineLoop.Frame();
			Assert.Equal(15f, RenderSettings.fogStartDistance);
			Assert.True(Player.Until(() => light.color != Color.white), string.Join("\n", EngineLoop.Errors));
			Color first = light.color;
			Assert.True(Player.Until(() => light.color != first));
			UnityEngine.Object.Destroy(model);
			EngineLoop.Frame();
			Assert.Equal(42f, RenderSettings.fogStartDistance);

			// A flashing light and two flickering meshes: one taken away leaves the others running, as does the light taken away.
			Light flash = new GameObject("flash").AddComponent<Light>();
			flash.gameObject.AddComponent<LiuGuangDo>().colors = new List<Color> { new Color(1, 0, 0, 1), new Color(0, 0, 1, 1) };
			GameObject[] meshes = { new GameObject("mesh1"), new GameObject("mesh2") };
			foreach (GameObject mesh in meshes) mesh.AddComponent<MeshRenderer>().gameObject.AddComponent<Flicker>();
			Material flicker = meshes[1].GetComponent<MeshRenderer>().material;
			EngineLoop.Frame();
			UnityEngine.Object.Destroy(meshes[0]);
			EngineLoop.Frame();
			float intensity = flash.intensity, alpha = flicker.color.a;
			EngineLoop.RunFrames(2);
			Assert.NotEqual(intensity, flash.intensity);
			Assert.NotEqual(alpha, flicker.color.a);
			UnityEngine.Object.Destroy(flash.gameObject);
			EngineLoop.Frame();
			alpha = flicker.color.a;
			EngineLoop.RunFrames(2);
			Assert.NotEqual(alpha, flicker.color.a);
		}
	}
}
