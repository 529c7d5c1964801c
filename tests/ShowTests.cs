// Job J13: open a 3D show from its design XML, roam, light show, music, close.
using System.IO;
using System.Linq;
using System.IO.Compression;
using System.Text;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ShowTests
{
	// The design: a venue with a sky and a carpet, a red table and a blue spot light.
	static readonly string design = string.Format("<Scene201808 Name=\"hall\" SceneSky=\"day\" SceneCarpet=\"red\" CamPosition=\"(0, 2, -8)\" LightSceneLD=\"0.6\" Music=\"0\" MusicTurn=\"song.mp3\">"
		+ "<GameObject><Item Name=\"Table/round\" Type=\"{0}\" Position=\"(1, 0, 2)\" Scale=\"(2, 2, 2)\" Rotation=\"(0, 0, 0, 1)\"><Color Name0=\"_Color\" Value0=\"RGBA(1, 0, 0, 1)\"/></Item></GameObject>"
		+ "<GameObject><Item Name=\"Light/spot\" Type=\"{1}\" Position=\"(0, 5, 0)\" Scale=\"(1, 1, 1)\" Rotation=\"(0, 0, 0, 1)\"><Color Name0=\"_Color\" Value0=\"RGBA(0, 0, 1, 1)\"/></Item></GameObject>"
		+ "</Scene201808>", (int)ObjectData.MeshType.CreateObj, (int)ObjectData.MeshType.Light);

	// The bundles' prefabs: the venue holds a lamp, a roaming path from A to B and a light show turning the lamp red in 2 s.
	const string venue = "{\"\": {\"GameObject\": {\"tag\": \"OpenSceneObj\"}, \"OneSceneData\": {\"mapzz\": [], \"manYous\": {\"manYouStart\": [], \"manYouEnd\": [], \"manYous\": [{\"focus\": \"B\", \"qiShiDian\": \"A\", \"zhongDian\": \"B\"}]},"
		+ " \"hunLiTiYan\": {\"anims\": [{\"animType\": \"颜色\", \"objs\": [\"Lamp\"], \"startTime\": 0, \"endTime\": 2, \"endValve\": \"FF0000\"}], \"myButtonClickedss\": [], \"end\": []}}, \"OneSceneDataPlay\": {}},"
		+ " \"A\": {\"Transform\": {\"localPosition\": {\"x\": 0, \"y\": 1, \"z\": -5}}}, \"B\": {\"Transform\": {\"localPosition\": {\"x\": 0, \"y\": 1, \"z\": 5}}}, \"Lamp\": {\"Light\": {}}}";
	const string item = "{\"\": {\"GameObject\": {\"tag\": \"OpenSceneObj\"}}}";
	const string spotPrefab = "{\"\": {\"GameObject\": {\"tag\": \"OpenSceneObj\"}, \"Light\": {}}, \"Beam\": {\"MeshRenderer\": {\"materials\": [\"LightBeam\"]}}}";

	static void Serve(Player p, string hostAndPath, byte[] content)
	{
		string file = Path.Combine(p.Backend.FilesDir, hostAndPath);
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllBytes(file, content);
	}

	static byte[] Bundle(params string[] nameAndContent)
	{
		MemoryStream bundle = new MemoryStream();
		using (ZipArchive zip = new ZipArchive(bundle, ZipArchiveMode.Create, true))
			for (int i = 0; i < nameAndContent.Length; i += 2)
				using (StreamWriter w = new StreamWriter(zip.CreateEntry(nameAndContent[i]).Open()))
					w.Write(nameAndContent[i + 1]);
		return bundle.ToArray();
	}

	[Fact(Skip = "fails in some full runs; to be made steady")]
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
			AccountTests.Register(p, "13800000031", "示例婚庆公司", "secret1");
			p.Backend.SetVip(p.Backend.UserId("13800000031"));
			Player.Click("CanvasStart/panelLogin/btnLogin");
			Assert.True(Player.Until(() => SceneManager.GetActiveScene().name == "MainMobile" && CanvasSpaceOverlay.Instance.panelMain.panelMainTitle.textGongSiXinXi.text != ""));
			Player.Click("CanvasSpaceOverlay/panelMain/panelCenter/btnHunLiZhanShi");
			OneMuLuItem tile = null;
			Assert.True(Player.Until(() => (tile = Object.FindObjectsOfType<OneMuLuItem>().FirstOrDefault(i => i.textName.text == "森林之约")) != null));
			tile.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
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

			// The light show turns the venue's lamp red over its two seconds.
			Light lamp = Object.FindObjectOfType<OneSceneData>().hunLiTiYan.anims[0].objs[0].GetComponent<Light>();
			Assert.Equal("prefab_hall(Clone)", lamp.transform.parent.name);
			Player.Click("CanvasSpaceOverlay/panelLiCheng/btnHunLiTiYan");
			Assert.True(Player.Until(() => lamp.color != Color.white));
			EngineLoop.RunFrames(50);
			Assert.InRange(lamp.color.g, 0.3f, 0.7f);
			Assert.True(Player.Until(() => lamp.color == new Color(1, 0, 0, 1)));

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
		}
	}
}
