/*
 * Lists synced files by type. Init(datas, ...) resolves and creates the local save folder, wires
 * the open-folder button and groups the files by their folder field. It then calls Init() to build
 * the root view. The root view shows one entry per named folder, followed by the folderless files.
 * Init(folder) replaces the view with an entry initialised without arguments, followed by the
 * files of that one group. OnDisable resets the title, path, groups, scroll position, button
 * listener and spawned items.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using System.IO;
using System.Diagnostics;

/// <summary>
/// 文件列表
/// </summary>
public class PanelFileList : APanelUniversal
{
    public ScrollRect rect;
    public Text textTitle;
    public GameObject prefabOneFile;
    public Transform fileParent;
    [Space(10)]
    public Texture texfolder;
    [Space(10)]
    public Texture texImg;
    [Space(10)]
    public Texture texTxt;
    [Space(10)]
    public Texture texPdf;
    [Space(10)]
    public Texture texWord;
    [Space(10)]
    public Texture texXlsx;
    [Space(10)]
    public Texture texPpt;
    [Space(10)]
    public Texture texYaSuo;
    [Space(10)]
    public Texture texAudio;
    [Space(10)]
    public Texture texVideo;
    [Space(10)]
    public Texture texDat;
    [Space(10)]
    public Button btnOpenFoder;
    public string folderSaveName;
    /// <summary>
    /// This is null until the full Init runs and again after OnDisable, so both view-building Init
    /// overloads must only be called in between.
    /// </summary>
    public List<IGrouping<string, OneSyncFileData>> nowOneSyncFileDatas;
    public void Init(List<OneSyncFileData> datas, string type, string folderName = null,string titlele = null)
    {
        // The type and title are prepended to the current text, which OnDisable restores to
        // "文件列表".
        textTitle.text = type + titlele + textTitle.text;
        folderSaveName = GetFolderSaveName(type, folderName);
        btnOpenFoder.onClick.AddListener(() =>
        {
            Process.Start(folderSaveName); 
        });
        // Files with a null or empty folder form their own group.
        nowOneSyncFileDatas = datas.GroupBy(d => d.folder).ToList();
        for (int i = 0; i < nowOneSyncFileDatas.Count; i++)
        {
            // The folderless group is swapped into the last slot so its files are listed after the
            // folder entries. The group previously in the last slot takes its old position.
            if (string.IsNullOrEmpty(nowOneSyncFileDatas[i].Key))
            {
                IGrouping<string, OneSyncFileData> sw = nowOneSyncFileDatas[nowOneSyncFileDatas.Count - 1];
                nowOneSyncFileDatas[nowOneSyncFileDatas.Count - 1] = nowOneSyncFileDatas[i];
                nowOneSyncFileDatas[i] = sw;
                break;
            }
        }
        Init();
        Show();
    }
    public void Init()
    {
        fileParent.DestroyChinds();
        for (int i = 0; i < nowOneSyncFileDatas.Count; i++)
        {
            if (string.IsNullOrEmpty(nowOneSyncFileDatas[i].Key))
            {
                foreach (OneSyncFileData d in nowOneSyncFileDatas[i])
                {
                    OneFileForListItem ofi = Instantiate(prefabOneFile, fileParent).GetComponent<OneFileForListItem>();
                    ofi.Init(folderSaveName, d);
                }
                continue;
            }
            OneFileForListItem folder = Instantiate(prefabOneFile, fileParent).GetComponent<OneFileForListItem>();
            folder.Init(nowOneSyncFileDatas[i].Key);
        }
    }
    public void Init(string folder)
    {
        fileParent.DestroyChinds();
        GameObject fan = Instantiate(prefabOneFile, fileParent);
        fan.GetComponent<OneFileForListItem>().Init();
        for (int i = 0; i < nowOneSyncFileDatas.Count; i++)
        {
            if (nowOneSyncFileDatas[i].Key == folder)
            {
                foreach (OneSyncFileData d in nowOneSyncFileDatas[i])
                {
                    GameObject go = Instantiate(prefabOneFile, fileParent);
                    OneFileForListItem obj = go.GetComponent<OneFileForListItem>();
                    obj.Init(folderSaveName, d);
                }
                break;
            }
        }
    }
    /// <summary>
    /// For "文档办公" and "备婚必备", this returns a fixed folder without creating it. Any other type maps
    /// to Virtual3DWedding/type, plus folderName when it is given, and creates missing directories.
    /// Type "A" with folder "B" gives streamingAssetsPath + "/Virtual3DWedding/A/B/". Every result
    /// ends in '/'.
    /// </summary>
    public string GetFolderSaveName(string type, string folderName)
    {
        switch (type)
        {
            case "文档办公":
                return ASingletonObject<AddressData>.Instance.streamingAssetsPath + "/OfficeDocuments/";
            case "备婚必备":
                return ASingletonObject<AddressData>.Instance.streamingAssetsPath + "/PreparationForMarriage/";
            default:
                string folderOneTypeUrl = ASingletonObject<AddressData>.Instance.streamingAssetsPath + "/Virtual3DWedding/" + type;
                if (!Directory.Exists(folderOneTypeUrl))
                {
                    Directory.CreateDirectory(folderOneTypeUrl);
                }
                if (string.IsNullOrEmpty(folderName))
                {
                    return folderOneTypeUrl + '/';
                }
                string folderTwoTypeUrl = folderOneTypeUrl + "/" + folderName;
                if (!Directory.Exists(folderTwoTypeUrl))
                {
                    Directory.CreateDirectory(folderTwoTypeUrl);
                }
                return folderTwoTypeUrl + '/';
        }
    }
    public void OnDisable()
    {
        textTitle.text = "文件列表";
        folderSaveName = string.Empty;
        nowOneSyncFileDatas = null;
        rect.content.anchoredPosition = Vector2.zero;
        // Init adds a new listener on each call, so it is removed here to stop clicks from opening
        // older paths.
        btnOpenFoder.onClick.RemoveAllListeners();
        fileParent.DestroyChinds();
    }
}
