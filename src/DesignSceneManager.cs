/*
 * Returns from the design scene to the main UI. It clears the UI, destroys the root of every
 * ObjectData object and the "MainScene" object, waits two frames, switches the panels, and unloads
 * the "Design" scene. It also loads a locally stored texture, named after the last segment of a
 * URL, and queues it as a sky or floor material request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

//管理设计场景管理器
public class DesignSceneManager : ASingletonObject<DesignSceneManager>
{
    /// <summary>
    /// 回到主场景
    /// </summary>
    public void ToMain(bool isZhiNengSheJiToScene=false)
    {
        // Runs OnToMain as a coroutine on this component, so the frame waits inside it can happen.
        StartCoroutine(OnToMain(isZhiNengSheJiToScene));
    }

    public IEnumerator OnToMain(bool isZhiNengSheJiToScene=false)
    {
        DeleteAllUI.Self.OnYes();
        ObjectData[] objectDatas = FindObjectsOfType<ObjectData>();
        for (int i = 0; i < objectDatas.Length; i++)
        {
            // Skips entries that Unity already reports as destroyed.
            if (objectDatas[i])
            {
                // Destroys the whole root hierarchy, not just the object that holds ObjectData.
                Destroy(objectDatas[i].transform.root.gameObject);
            }
        }

        GameObject mainScene = GameObject.Find("MainScene");
        if (mainScene)
        {
            Destroy(mainScene);
        }

        // Destroy takes effect at the end of a frame, so these waits let the removals finish
        // before the panels change and the scene unloads.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        ASingletonObject<CanvasSpaceOverlay>.Instance.panelChooseDesign.Hide();
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelDesignGuide.Hide();
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.Show();
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelCenter.Show();
        // The particle effect is shown only when the flag is false.
        if (!isZhiNengSheJiToScene)
        {
            ASingletonObject<ParticleHua>.Instance.Show();
        }
        // Starts the asynchronous unload and does not wait for it.
        SceneManager.UnloadSceneAsync("Design");
       
    }

    public IEnumerator CreatLocalSkyCarpet(string url,bool isSky, Color? color)
    {
        // Takes the text after the last '/'. With no '/', LastIndexOf gives -1, so the whole url
        // is used.
        string tu_name = url.Substring(url.LastIndexOf("/") + 1);
        string newStr = "";
        if (tu_name.Contains("("))
        {
            // Drops the parentheses by joining the first two segments, so "sky(2)" becomes "sky2".
            string[] strList = tu_name.Split(new char[2] {'(', ')'});
            newStr = strList[0] + strList[1];
        }
        else
        {
            newStr = tu_name;
        }

        // Loads from the local persistent data folder only; the remote url just supplies the file
        // name. A missing or unreadable file leaves the current sky or floor.
        string url2 = String.Format("file://{0}{1}{2}", VersionController.Instance.persistentDataPath,
            Path.DirectorySeparatorChar, newStr);
        using (WWW www = new WWW(url2))
        {
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
                yield break;
            // isSky and color are passed through to decide what material is built.
            Material material = www.texture.TextureToMaterial(isSky, color);

            Request request = new Request(material);
            // The request is queued for the scene first, and then processing starts with a
            // callback that does nothing.
            ASingletonObject<AssetLoad>.Instance.GetRequestQueueInScene().Enqueue(request);
            StartCoroutine(ASingletonObject<AssetLoad>.Instance.StartRequestScene(request, m => { }));
        }
    }
}
