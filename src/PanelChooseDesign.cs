/*
 * Builds a three-choice design picker. Start fetches three items by fixed keys one after another,
 * parses each title as JSON into a OneChooseDesignScene, shows its typeName and downloads its
 * image. It then wires the OK button to take the first toggle that is on, whose name must parse as
 * a zero-based index into the loaded list. It points the design guide at the one-click layout
 * button, loads the sky and floor for that choice and hides the panel. Clicking any toggle moves
 * the guide to the OK button.
 */
using LitJson;
using RenderHeads.Media.AVProVideo;
using System.Collections.Generic;
using System.Collections;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;

public class PanelChooseDesign : APanelUniversalOnEnable
{
    public DisplayUGUI img1;
    public DisplayUGUI img2;
    public DisplayUGUI img3;
    
    public TextMeshProUGUI text1;
    public TextMeshProUGUI text2;
    public TextMeshProUGUI text3;

    public ToggleGroup togGroupSelectType;

    public Button btnOK;

    public OneChooseDesignScene selectedScene;
    public int selectedIndex;
    public IEnumerator Start()
    {
        List<OneChooseDesignScene> oneChooseDesignScenes = new List<OneChooseDesignScene>();
        // Each request is awaited in turn, so list indices follow the order in which the callbacks
        // ran.
        yield return ASingletonObject<NetProbably>.Instance.GetAItem("一键布置婚礼类型1", (OnGetAItemDataBack ogadb) =>
        {
            OneChooseDesignScene a = JsonMapper.ToObject<OneChooseDesignScene>(ogadb.data.title);
            text1.text = a.typeName;
            oneChooseDesignScenes.Add(a);
            StartCoroutine(ASingletonObject<DownFileManager>.Instance.DownloadImage(img1, ogadb.data.url));
        });
        yield return ASingletonObject<NetProbably>.Instance.GetAItem("一键布置婚礼类型2", (OnGetAItemDataBack ogadb) => {
            OneChooseDesignScene a = JsonMapper.ToObject<OneChooseDesignScene>(ogadb.data.title);
            text2.text = a.typeName;
            oneChooseDesignScenes.Add(a);
            StartCoroutine(ASingletonObject<DownFileManager>.Instance.DownloadImage(img2, ogadb.data.url));
        });
        yield return ASingletonObject<NetProbably>.Instance.GetAItem("一键布置婚礼类型3", (OnGetAItemDataBack ogadb) => {
            OneChooseDesignScene a = JsonMapper.ToObject<OneChooseDesignScene>(ogadb.data.title);
            text3.text = a.typeName;
            oneChooseDesignScenes.Add(a);
            StartCoroutine(ASingletonObject<DownFileManager>.Instance.DownloadImage(img3, ogadb.data.url));
        });

        // Passing true also collects toggles on inactive objects.
        Toggle[] togs = togGroupSelectType.GetComponentsInChildren<Toggle>(true);

        btnOK.onClick.AddListener(() => {

            for (int i = 0; i < togs.Length; i++)
            {
                if (togs[i].isOn)
                {
                    // Example: a toggle named "0" selects list entry 0 and sets selectedIndex to
                    // 1, which later builds keys such as "一键布置婚礼类型1天空".
                    int index = int.Parse(togs[i].name);
                    selectedScene = oneChooseDesignScenes[index];
                    selectedIndex = index + 1;
                    Debug.Log(selectedScene.typeName + selectedIndex);
                    // The (-12, 12) offset is multiplied by the CanvasDesign scale so it stays
                    // proportional when the canvas is scaled.
                    ASingletonObject<CanvasSpaceOverlay>.Instance.panelDesignGuide.SelectOneComponent(ASingletonObject<CanvasDesign>
    .Instance.panelDesign.panelDesignTop.btnYiJianBuZhi, "点击一键布置开始体验吧", ASingletonObject<CanvasDesign>.Instance.panelDesign.panelDesignTop.btnYiJianBuZhi.transform.position + new Vector3(-12, 12) *
                    ASingletonObject<CanvasDesign>.Instance.transform.localScale.x,new Vector2(178,78),new Vector3(70,-50));

                    OnSelectOverToLoadSkyBoxAndFloor();
                    Hide();
                    // Only the first toggle that is on is used.
                    break;
                }
            }
        });
        for (int i = 0; i < togs.Length; i++)
        {
            ExtensionMethod.AddTriggersListener(togs[i], EventTriggerType.PointerClick, (b) => {
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelDesignGuide.SelectOneComponent(btnOK, "点击开始", btnOK.transform.position + new Vector3(-12, 12) * ASingletonObject<CanvasDesign>.Instance.transform.localScale.x, new Vector2(260, 84), new Vector3(100, -50));
            });
        }
    }

    public void OnSelectOverToLoadSkyBoxAndFloor()
    {
        // Both requests run on CanvasDesign rather than on this panel, which has Hide called right
        // after.
        ASingletonObject<CanvasDesign>.Instance.StartCoroutine(ASingletonObject<NetProbably>.Instance.GetAItem("一键布置婚礼类型" + selectedIndex + "天空", (ogadb)=> {
            // Skipped when Tools.IsUrl rejects the URL or it equals that literal. The title is
            // tried as an HTML colour, and if parsing fails a null tint is passed. The true
            // argument selects the sky.
            if (Tools.IsUrl(ogadb.data.url) && ogadb.data.url != "https://storage.example")
            {
                bool b = ColorUtility.TryParseHtmlString(ogadb.data.title, out Color color);
                ASingletonObject<CanvasDesign>.Instance.StartCoroutine(
                    ASingletonObject<DesignSceneManager>.Instance.CreatLocalSkyCarpet(
                        ogadb.data.url, true, 
                        b ? color : default(Color?)
                    )
                );
            }
        }));
        // Same steps as the sky request, with false selecting the floor.
        ASingletonObject<CanvasDesign>.Instance.StartCoroutine(ASingletonObject<NetProbably>.Instance.GetAItem("一键布置婚礼类型" + selectedIndex + "地板", (ogadb)=> {
            if (Tools.IsUrl(ogadb.data.url) && ogadb.data.url != "https://storage.example")
            {
                bool b = ColorUtility.TryParseHtmlString(ogadb.data.title, out Color color);
                ASingletonObject<CanvasDesign>.Instance.StartCoroutine(
                    ASingletonObject<DesignSceneManager>.Instance.CreatLocalSkyCarpet(
                        ogadb.data.url, false, 
                        b ? color : default(Color?)
                    )
                );
            }
        }));
    }
}
