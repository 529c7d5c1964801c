// Open a 3D show from its design XML, roam, light show, music, close.
using System.IO;
using System.IO.Compression;
using System.Linq;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ShowTests
{
	/// <summary> A member (a super VIP, plan two, if vip) logs in and clicks the show's tile in the 3D library. </summary>
	internal static void OpenShow(Player p, string mobile, string show, bool vip = false)
	{
		AccountTests.Register(p, mobile, "示例婚庆公司", "secret1");
		if (vip) p.Backend.SetVip(p.Backend.UserId(mobile), vipTwo: "vip11");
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
			// The shipped design (1.xml): its venue with a sky (day and night parts) and a carpet, a red table, a blue spot light and a banquet table with chair flowers; the venue holds a lamp, a light
			// strip of random colours, a roaming path from A to B and a light show turning the lamp red in 2 s.
			OpenShow(p, "13800000031", "森林之约", true);
			OpenScene open = CanvasSpaceOverlay.Instance.openScene;
			Transform cam = open.mCamera.transform;
			Assert.True(Player.Until(() => open.mCamera.GetComponents<Move>().Length > 0));
			// What the design names stands in the scene: the venue with its sky and carpet, the objects where and as the design sets them.
			Assert.Subset(GameObject.Find("MainScene").GetComponentsInChildren<Transform>().Select(t => t.name).ToHashSet(), new[] { "prefab_hall(Clone)", "day(Clone)", "red(Clone)" }.ToHashSet());
			// The sky named "day" shows its day part alone.
			Assert.Equal(new[] { "SkyDay" }, GameObject.Find("MainScene").GetComponentsInChildren<Transform>().Select(t => t.name).Where(n => n.StartsWith("Sky")));
			GameObject[] made = GameObject.FindGameObjectsWithTag(OpenScene.objTag);
			GameObject table = made.Single(g => g.name == "Table/round"), spot = made.Single(g => g.name == "Light/spot");
			Assert.Equal(new Vector3(1, 0, 2), table.transform.position);
			Assert.Equal(new Vector3(2, 2, 2), table.transform.localScale);
			Assert.Equal(new Color(1, 0, 0, 1), table.GetComponent<MeshRenderer>().material.color);
			// The banquet table's two seats take the design's chair flower, each where its seat stood.
			GameObject[] seats = made.Single(g => g.name == "Table/banquet").GetComponent<TableFlowerRecord>().chairFlower;
			Assert.True(Player.Until(() => seats.All(f => f && !f.name.StartsWith("Seat"))));
			Assert.Equal(new[] { new Vector3(1, 0, 0), new Vector3(-1, 0, 0) }, seats.Select(f => f.transform.localPosition));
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
			// Stopped while its fade back from black runs, the light show still lets the picture back.
			Material fade = cam.GetComponentInChildren<MeshRenderer>().material;
			Player.Click("CanvasSpaceOverlay/panelLiCheng/btnHunLiTiYan");
			Assert.True(Player.Until(() => Object.FindObjectOfType<OneSceneDataPlay>().IsHunLiTiYan));
			EngineLoop.RunFrames(5);
			Player.Click("CanvasSpaceOverlay/panelLiCheng/btnManYou");
			Assert.True(Player.Until(() => fade.color.a == 0f), fade.color.ToString());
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

	[Fact]
	public void A3DShowWhoseBundlesAreCachedAndUnchangedIsBuiltFromTheCache()
	{
		using (Player p = new Player())
		{
			// Cached copies, as the server holds them, of the venue, its sky and carpet, the tables and the light.
			string bundles = "storage.example/AssetBundlesAndroid/Asset/", cache = Path.Combine(Application.streamingAssetsPath, "AssetBundles");
			foreach ((string shipped, string cached) in new[] { ("Scenes/BackGround/prefab_hall.dat", "Scene/prefab_hall.dat"), ("Scenes/BackGround/prefab_hall/day.dat", "Scene/day.dat"),
				("Furnitures/NewFurniture/Ground/red.dat", "Scene/red.dat"), ("Furnitures/Table/round/prefab_round.dat", "Furniture/round/prefab_round.dat"),
				("Furnitures/Table/banquet/prefab_banquet.dat", "Furniture/banquet/prefab_banquet.dat"), ("Furnitures/Light/spot/prefab_spot.dat", "Furniture/spot/prefab_spot.dat") })
			{
				Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(cache, cached)));
				File.WriteAllBytes(Path.Combine(cache, cached), Player.Shipped(bundles + shipped));
			}
			OpenShow(p, "13800000033", "森林之约", true);
			Assert.True(Player.Until(() => CanvasSpaceOverlay.Instance.openScene.mCamera.GetComponents<Move>().Length > 0));
			Assert.Subset(GameObject.Find("MainScene").GetComponentsInChildren<Transform>().Select(t => t.name).ToHashSet(), new[] { "prefab_hall(Clone)", "day(Clone)", "red(Clone)" }.ToHashSet());
			Assert.Equal(new[] { "Light/spot", "Table/banquet", "Table/round" }, GameObject.FindGameObjectsWithTag(OpenScene.objTag).Select(g => g.name).Where(n => n.Contains('/')).Order());
		}
	}

	[Fact]
	public void TheVenuesSetupCommandTilesAMaterialsTexture()
	{
		using (Player p = new Player())
		{
			// The shipped venue with a floor whose setup command tiles its texture twice across and three times down.
			string hall = "storage.example/AssetBundlesAndroid/Asset/Scenes/BackGround/prefab_hall.dat", file = Path.Combine(p.Backend.FilesDir, hall);
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			using (ZipArchive zip = new ZipArchive(new MemoryStream(Player.Shipped(hall))))
			using (ZipArchive own = ZipFile.Open(file, ZipArchiveMode.Create))
			using (StreamWriter w = new StreamWriter(own.CreateEntry(zip.Entries[0].FullName).Open()))
				w.Write(new StreamReader(zip.Entries[0].Open()).ReadToEnd().Replace("\"mapzz\": []", "\"mapzz\": [{\"value\": \"mat,v2s,_MainTex,2,3\", \"objs\": [\"Floor\"]}]")
					.Replace("\"Lamp\": {", "\"Floor\": {\"MeshRenderer\": {}}, \"Lamp\": {"));
			OpenShow(p, "13800000033", "森林之约", true);
			Assert.True(Player.Until(() => GameObject.Find("Floor")?.GetComponent<MeshRenderer>().material.GetTextureScale("_MainTex") == new Vector2(2, 3)));
		}
	}

	[Fact]
	public void AnOrdinaryMemberOpensThePublicShowWhoseSceneLoadsFromItsBundleRoamsAlongItsSplineAndUnloadsOnClose()
	{
		using (Player p = new Player())
		{
			// The shipped scene (16.scene): a camera that roams along a spline from (0, 0, 0) to (10, 0, 0) at 2 units a second.
			OpenShow(p, "13800000032", "花海之恋");
			PanelLiCheng panel = CanvasSpaceOverlay.Instance.panelLiCheng;
			// Once the scene is in, the show's music plays.
			Assert.True(Player.Until(() => panel.GetComponents<MediaPlayer>().Length > 0));
			Assert.Equal("https://storage.example/catalogue/3d/16.mp3", panel.GetComponents<MediaPlayer>()[0].m_VideoPath);
			Scene scene = SceneManager.GetSceneByPath("Assets/Shows/huahai.unity");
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
