// Job J13: open a 3D show from its design XML, roam, light show, music, close.
using System.IO;
using System.Linq;
using System.IO.Compression;
using System.Text;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ShowTests
{
	// The design: a venue with a sky and a carpet, a red table and a blue spot light.
	static readonly string design = string.Format("<Scene201808 Name=\"hall\" SceneSky=\"day\" SceneCarpet=\"red\" CamPosition=\"(0, 2, -8)\" LightSceneLD=\"0.6\" Music=\"0\" MusicTurn=\"song.mp3\">"
		+ "<GameObject><Item Name=\"Table/round\" Type=\"{0}\" Position=\"(1, 0, 2)\" Scale=\"(2, 2, 2)\" Rotation=\"(0, 0, 0, 1)\"><Color Name0=\"_Color\" Value0=\"RGBA(1, 0, 0, 1)\"/></Item></GameObject>"
		+ "<GameObject><Item Name=\"Light/spot\" Type=\"{1}\" Position=\"(0, 5, 0)\" Scale=\"(1, 1, 1)\" Rotation=\"(0, 0, 0, 1)\"><Color Name0=\"_Color\" Value0=\"RGBA(0, 0, 1, 1)\"/></Item></GameObject>"
		+ "</Scene201808>", (int)ObjectData.MeshType.CreateObj, (int)ObjectData.MeshType.Light);

	// The bundles' prefabs: the venue holds a lamp, a light strip of random colours, a roaming path from A to B and a light show turning
	// the lamp red in 2 s.
	const string venue = "{\"\": {\"GameObject\": {\"tag\": \"OpenSceneObj\"}, \"OneSceneData\": {\"mapzz\": [], \"manYous\": {\"manYouStart\": [], \"manYouEnd\": [], \"manYous\": [{\"focus\": \"B\", \"qiShiDian\": \"A\", \"zhongDian\": \"B\"}]},"
		+ " \"hunLiTiYan\": {\"anims\": [{\"animType\": \"颜色\", \"objs\": [\"Lamp\"], \"startTime\": 0, \"endTime\": 2, \"endValve\": \"FF0000\"}], \"myButtonClickedss\": [], \"end\": []}}, \"OneSceneDataPlay\": {}},"
		+ " \"A\": {\"Transform\": {\"localPosition\": {\"x\": 0, \"y\": 1, \"z\": -5}}}, \"B\": {\"Transform\": {\"localPosition\": {\"x\": 0, \"y\": 1, \"z\": 5}}}, \"Lamp\": {\"Light\": {}},"
		+ " \"Strip\": {\"Light\": {}, \"ObjectData\": {}, \"LightRandomColor\": {\"objData\": \"Strip\"}}}";
	const string item = "{\"\": {\"GameObject\": {\"tag\": \"OpenSceneObj\"}, \"ObjectData\": {}, \"MeshRenderer\": {}}}";
	const string spotPrefab = "{\"\": {\"GameObject\": {\"tag\": \"OpenSceneObj\"}, \"ObjectData\": {}, \"Light\": {}}, \"Beam\": {\"MeshRenderer\": {\"materials\": [\"LightBeam\"]}}}";

	internal static void Serve(Player p, string hostAndPath, byte[] content)
	{
		string file = Path.Combine(p.Backend.FilesDir, hostAndPath);
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllBytes(file, content);
	}

	internal static byte[] Bundle(params string[] nameAndContent)
	{
		MemoryStream bundle = new MemoryStream();
		using (ZipArchive zip = new ZipArchive(bundle, ZipArchiveMode.Create, true))
			for (int i = 0; i < nameAndContent.Length; i += 2)
				using (StreamWriter w = new StreamWriter(zip.CreateEntry(nameAndContent[i]).Open()))
					w.Write(nameAndContent[i + 1]);
		return bundle.ToArray();
	}

	/// <summary> A super VIP (plan two) logs in and clicks the show's tile in the 3D library. </summary>
	internal static void OpenShow(Player p, string mobile, string show)
	{
		AccountTests.Register(p, mobile, "示例婚庆公司", "secret1");
		p.Backend.SetVip(p.Backend.UserId(mobile), vipTwo: "vip11");
		Player.Click("CanvasStart/panelLogin/btnLogin");
		Assert.True(Player.Until(() => SceneManager.GetActiveScene().name == "MainMobile" && CanvasSpaceOverlay.Instance.panelMain.panelMainTitle.textGongSiXinXi.text != ""));
		Player.Click("CanvasSpaceOverlay/panelMain/panelCenter/btnHunLiZhanShi");
		OneMuLuItem tile = null;
		Assert.True(Player.Until(() => (tile = Object.FindObjectsOfType<OneMuLuItem>().FirstOrDefault(i => i.textName.text == show)) != null));
		tile.GetComponent<Button>().onClick.Invoke();
	}

	[Fact]
	public void A3DShowOpensFromItsDesignRoamsPlaysItsLightShowAndCloses()
	{
		using (Player p = new Player())
		{
			const string a = "storage.example/AssetBundlesAndroid/Asset/";
			Serve(p, "storage.example/catalogue/3d/1.xml", Encoding.UTF8.GetBytes(design));
			Serve(p, a + "Scenes/BackGround/prefab_hall.dat", Bundle("Assets/AssetBundles/Asset/Scenes/BackGround/prefab_hall.prefab", venue));
			Serve(p, a + "Scenes/BackGround/prefab_hall/day.dat", Bundle("Assets/AssetBundles/day.prefab", ""));
			Serve(p, a + "Furnitures/NewFurniture/Ground/red.dat", Bundle("Assets/AssetBundles/red.prefab", ""));
			Serve(p, a + "Furnitures/Table/round/prefab_round.dat", Bundle("Assets/AssetBundles/Table/round/prefab_round.prefab", item));
			Serve(p, a + "Furnitures/Light/spot/prefab_spot.dat", Bundle("Assets/AssetBundles/Light/spot/prefab_spot.prefab", spotPrefab, "LightBeam.mat", ""));
			Serve(p, "storage.example/Adesign/song.mp3", new byte[] { 1, 2, 3 });
			OpenShow(p, "13800000031", "森林之约");
			OpenScene open = CanvasSpaceOverlay.Instance.openScene;
			Transform cam = open.mCamera.transform;
			Assert.True(Player.Until(() => open.mCamera.GetComponents<Move>().Length > 0));
			// What the design names stands in the scene: the venue with its sky and carpet, the objects where and as the design sets them.
			Assert.Subset(GameObject.Find("MainScene").GetComponentsInChildren<Transform>().Select(t => t.name).ToHashSet(), new[] { "prefab_hall(Clone)", "day(Clone)", "red(Clone)" }.ToHashSet());
			GameObject[] made = GameObject.FindGameObjectsWithTag(OpenScene.objTag);
			GameObject table = made.Single(g => g.name == "Table/round"), spot = made.Single(g => g.name == "Light/spot");
			Assert.Equal(new Vector3(1, 0, 2), table.transform.position);
			Assert.Equal(new Vector3(2, 2, 2), table.transform.localScale);
			Assert.Equal(new Color(1, 0, 0, 1), table.GetComponent<MeshRenderer>().material.color);
			Assert.Equal(new Color(0, 0, 1, 1), spot.transform.Find("Beam").GetComponent<MeshRenderer>().material.color);
			Assert.Equal(new Vector3(0, 2, -8), cam.position);
			Assert.Equal("https://storage.example//Adesign/song.mp3", CanvasSpaceOverlay.Instance.panelLiCheng.GetComponents<MediaPlayer>().Single().m_VideoPath);

			// Construction files: a super VIP spends one of the month's five downloads on the link and its code.
			Player.Click("CanvasSpaceOverlay/panelLiCheng/btnShiGong");
			Assert.True(Player.Until(() => GameObject.Find("CanvasSpaceOverlay/panelSelectDown") != null));
			Assert.Equal("您本月已经下载0次了!\n您本月还可以下载5次", Player.At("CanvasSpaceOverlay/panelSelectDown/textTiShi").GetComponent<Text>().text);
			Player.Click("CanvasSpaceOverlay/panelSelectDown/btnYes");
			PanelZhiFuOK files = CanvasSpaceOverlay.Instance.panelZhiFuOK;
			Assert.True(Player.Until(() => files.downUrl.text == "https://files.example/construction/1.zip"));
			Assert.Equal("c3d4", files.downTiQuMa.text);
			Player.Click("CanvasSpaceOverlay/panelZhiFuOK/btnClose");

			// Roaming takes the camera from A towards B, twice as fast at 2X; the speed goes round 2X, 3X, 1X; a click on the panel ends it.
			Player.Click("CanvasSpaceOverlay/panelLiCheng/btnManYou");
			Assert.True(Player.Until(() => cam.position.z > -5f));
			Assert.Equal((0f, 1f, -5f), (cam.position.x, cam.position.y, (float)System.Math.Round(cam.position.z)));
			float z = cam.position.z;
			EngineLoop.RunFrames(50);
			Assert.InRange(cam.position.z - z, 0.9f, 1.1f);
			Player.Click("CanvasSpaceOverlay/panelLiCheng/btnManYouSuDu");
			Assert.Equal(2f, Time.timeScale);
			z = cam.position.z;
			EngineLoop.RunFrames(50);
			Assert.InRange(cam.position.z - z, 1.9f, 2.1f);
			Player.Click("CanvasSpaceOverlay/panelLiCheng/btnManYouSuDu");
			Assert.Equal(3f, Time.timeScale);
			Player.Click("CanvasSpaceOverlay/panelLiCheng/btnManYouSuDu");
			Assert.Equal(1f, Time.timeScale);
			Player.Click("CanvasSpaceOverlay/panelLiCheng");
			Assert.True(Player.Until(() => cam.position == new Vector3(0, 2, -8)));

			// The light show turns the venue's lamp red over its two seconds; the strip changes colour on its own.
			Light lamp = Object.FindObjectOfType<OneSceneData>().hunLiTiYan.anims[0].objs[0].GetComponent<Light>();
			Assert.Equal("prefab_hall(Clone)", lamp.transform.parent.name);
			Player.Click("CanvasSpaceOverlay/panelLiCheng/btnHunLiTiYan");
			Assert.True(Player.Until(() => lamp.color != Color.white));
			EngineLoop.RunFrames(50);
			Assert.InRange(lamp.color.g, 0.3f, 0.7f);
			Assert.True(Player.Until(() => lamp.color == new Color(1, 0, 0, 1)));
			Light strip = lamp.transform.parent.Find("Strip").GetComponent<Light>();
			Color before = strip.color;
			EngineLoop.RunFrames(30);
			Assert.NotEqual(before, strip.color);

			// Stopping the light show gives the close button back; closing takes the design away and gives the main screen back.
			Player.Click("CanvasSpaceOverlay/panelLiCheng/btnManYou");
			EngineLoop.RunFrames(2);
			Player.Click("CanvasSpaceOverlay/panelLiCheng/btnClose");
			EngineLoop.RunFrames(2);
			Assert.Empty(GameObject.FindGameObjectsWithTag(OpenScene.objTag));
			Assert.Null(Object.FindObjectOfType<OneSceneData>());
			Assert.False(CanvasSpaceOverlay.Instance.panelLiCheng.gameObject.activeSelf);
			Assert.Equal(new Vector3(0, 0, -10), cam.position);
			Assert.Equal(Vector3.one, CanvasSpaceOverlay.Instance.panelMain.transform.localScale);
			Assert.Equal(Vector3.one, CanvasSpaceOverlay.Instance.panelKanTu2.transform.localScale);
		}
	}

	// A show scene: a camera that roams along a spline from (0, 0, 0) to (10, 0, 0) at 2 units a second.
	internal const string showScene = "{\"Show\": {\"ManYouVersion2\": {\"cam\": \"Cam\", \"oneManYouVersion2s\": [{\"bezierSpline\": \"Path\", \"animationCurve\": {\"keys\": [{\"time\": 0, \"value\": 2}, {\"time\": 1, \"value\": 2}]}}]}},"
		+ " \"Cam\": {\"Camera\": {}}, \"Cam/Fade\": {\"MeshRenderer\": {}}, \"Path\": {\"BezierSolution.BezierSpline\": {}}, \"Path/P0\": {\"BezierSolution.BezierPoint\": {}},"
		+ " \"Path/P1\": {\"BezierSolution.BezierPoint\": {}, \"Transform\": {\"localPosition\": {\"x\": 10, \"y\": 0, \"z\": 0}}}}";

	[Fact]
	public void A3DShowSceneLoadsFromItsBundleRoamsAlongItsSplineAndUnloadsOnClose()
	{
		using (Player p = new Player())
		{
			Serve(p, "storage.example/catalogue/3d/2.scene", Bundle("Assets/Shows/star.unity", showScene));
			OpenShow(p, "13800000032", "星河璀璨");
			PanelLiCheng panel = CanvasSpaceOverlay.Instance.panelLiCheng;
			// Once the scene is in, the show's music plays.
			Assert.True(Player.Until(() => panel.GetComponents<MediaPlayer>().Length > 0));
			Assert.Equal("https://storage.example/catalogue/3d/2.mp3", panel.GetComponents<MediaPlayer>()[0].m_VideoPath);
			Scene scene = SceneManager.GetSceneByPath("Assets/Shows/star.unity");
			Assert.True(scene.isLoaded);
			Transform cam = scene.GetRootGameObjects().Single(g => g.name == "Cam").transform;

			// Roaming takes the scene's camera along the spline and back to where it stood.
			Player.Click("CanvasSpaceOverlay/panelLiCheng/btnManYou");
			Assert.True(Player.Until(() => cam.position.x > 0f));
			float x = cam.position.x;
			EngineLoop.RunFrames(50);
			Assert.InRange(cam.position.x - x, 1.9f, 2.1f);
			Assert.Equal((0f, 0f), (cam.position.y, cam.position.z));
			Assert.True(Player.Until(() => GameObject.Find("CanvasSpaceOverlay/panelLiCheng/btnManYou") != null));
			Assert.Equal(Vector3.zero, cam.position);

			// The pictures put the scene away until the viewer closes; closing the show unloads the scene.
			Player.Click("CanvasSpaceOverlay/panelLiCheng/btnTu");
			Assert.False(scene.GetRootGameObjects().Single(g => g.name == "Show").activeSelf);
			Player.Click("CanvasSpaceOverlay/panelKanTu3/btnClose2");
			Assert.True(scene.GetRootGameObjects().Single(g => g.name == "Show").activeSelf);
			Player.Click("CanvasSpaceOverlay/panelLiCheng/btnClose");
			Assert.False(scene.isLoaded);
			Assert.Empty(panel.GetComponents<MediaPlayer>());
		}
	}
}
