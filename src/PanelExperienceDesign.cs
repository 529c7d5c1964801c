/*
 * Introduces the quick-design trial. On enable it fetches a cover image for the tutorial video.
 * One button fetches and plays the tutorial behind a wait panel. The other loads the "Design"
 * scene additively and then switches panels.
 */
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

using UnityEngine.Events;

public class PanelExperienceDesign : APanelUniversal
{
    public Button btnJiaoXue;
    public Button btnExperience;
    public RenderHeads.Media.AVProVideo.DisplayUGUI imgShiPinFengMian;
    public override void OnEnable()
    {
        base.OnEnable();
        StartCoroutine(ASingletonObject<NetProbably>.Instance.GetAItem("体验极速设计教学视频封面", (ogadb) =>
        {
            StartCoroutine(ASingletonObject<DownFileManager>.Instance.DownloadImage(imgShiPinFengMian, ogadb.data.url));
        }));
    }
    public override void Start()
    {
        base.Start();
        btnJiaoXue.onClick.AddListener(OnClickBtnJiaoXue);
        // A lambda is used because a coroutine has to be started; adding LoadDesign directly would
        // only create the iterator without running it.
        btnExperience.onClick.AddListener(() =>
        {
            StartCoroutine(LoadDesign());
        });
    }

    public void OnClickBtnJiaoXue()
    {
        ASingletonObject<CanvasShow>.Instance.panelWait.OnShow("视频加载中，请稍后......");
        StartCoroutine(ASingletonObject<NetProbably>.Instance.GetAItem("体验极速设计教学视频", (ogadb) =>
        {
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelBoFangQi.ShowVideo(PlayVideoMode.播放了解VIP, ogadb.data.url);
            ASingletonObject<CanvasShow>.Instance.panelWait.Hide();
        }));
    }
    public IEnumerator LoadDesign()
    {
        ASingletonObject<CanvasShow>.Instance.panelWait.Show();
        // Execution pauses here until the additive load completes, so the panel changes below only
        // happen once the Design scene exists.
        yield return SceneManager.LoadSceneAsync("Design",LoadSceneMode.Additive);
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelChooseDesign.Show();
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelVIP.Hide();
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.Hide();
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelFuWu.Hide();
        ASingletonObject<ParticleHua>.Instance.Hide();
        Hide();
    }
    public void OnDisable()
    {
        // Clears the cover texture so it has to be downloaded again the next time the panel is
        // enabled.
        imgShiPinFengMian._defaultTexture = null;
    }
}
