/*
 * Drives one row of a synced file list, either a file or a folder. For a file, Init builds the
 * local path under folderSaveName, compares the saved copy's MD5 with the expected one, and picks
 * an icon by extension. It also wires the action button, whose label decides between opening and
 * downloading. A download reports progress in that label and then saves images or videos to the
 * device gallery. Folder rows come from the other Init overloads; a double click on them moves the
 * file panel into that folder or back up.
 */
using RenderHeads.Media.AVProVideo;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using XLua;
[Hotfix]
public class OneFileForListItem : ShowHideObject, IPointerClickHandler
{
    public DisplayUGUI icon;
    public Text textFileName;
    public Button btnUpFile;
    public Text btnOpenOrDownFile;
    public string folderSaveName;
    /// <summary>
    /// Set only by the file Init; SetIcon, OnOpenFile and OnClickBtnUpFile read it.
    /// </summary>
    OneSyncFileData myOneSyncFileData;
    /// <summary>
    /// Longest gap in seconds between two clicks that still counts as a double click.
    /// </summary>
    public float timeShuangJi = 0.5f;

    public void Start()
    {
        // Places the upload and action buttons at fixed x offsets of 880 and 1000 relative to
        // their anchors.
        btnOpenFoder.gameObject.SetActive(false);
        btnUpFile.GetComponent<RectTransform>().anchoredPosition = new Vector2(880,0);
        btnOpenOrDownFile.GetComponent<RectTransform>().anchoredPosition = new Vector2(1000, 0);
    }
    public void Init(string _folderSaveName, OneSyncFileData _oneSyncFileData)
    {
        folderSaveName = _folderSaveName;
        myOneSyncFileData = _oneSyncFileData;
        textFileName.text = _oneSyncFileData.name;


        string saveFullName;
        // folderSaveName is joined without a separator, so it must end with one: "/data/Save/"
        // with folder "a" and name "b.png" gives "/data/Save/a/b.png", and with no folder
        // "/data/Save/b.png".
        if (string.IsNullOrEmpty(myOneSyncFileData.folder))
        {
            saveFullName = folderSaveName + myOneSyncFileData.name;
        }
        else
        {
            saveFullName = string.Format("{0}{1}/{2}", folderSaveName, myOneSyncFileData.folder, myOneSyncFileData.name);
        }

        // The MD5 is checked only for an existing file inside the save folder. A mismatch shows
        // btnUpFile so the file can be fetched again.
        if (IsUnderSaveFolder(saveFullName) && File.Exists(saveFullName) )
        {
            if (Tools.GetMD5HashFromFile(saveFullName) != myOneSyncFileData.md5)
            {
                btnUpFile.gameObject.SetActive(true);
            }
            btnOpenOrDownFile.text = "在相册中";
        }
        SetIcon();

        btnUpFile.onClick.AddListener(OnClickBtnUpFile);
        btnOpenOrDownFile.GetComponent<Button>().onClick.AddListener(() =>
       {
           // Only the labels "打开文件" and "下载文件" trigger an action; any other label, such as a
           // progress text, is just logged.
           switch (btnOpenOrDownFile.text)
           {
               case "打开文件":
                   OnOpenFile();
                   break;
               case "下载文件":
                   OnClickBtnUpFile();
                   break;
               default:
                   UnityEngine.Debug.Log(btnOpenOrDownFile.text + "!!!!!!!!!");
                   break;
           }
       });
    }

    /// <summary>
    /// Rebuilds the same path as Init and refuses anything outside the save folder. Process.Start
    /// opens the file with the system's default handler; if that throws, the save folder is opened
    /// instead and the error is logged.
    /// </summary>
    public void OnOpenFile()
    {
        string saveFullName;
        if (string.IsNullOrEmpty(myOneSyncFileData.folder))
        {
            saveFullName = folderSaveName + myOneSyncFileData.name;
        }
        else
        {
            saveFullName = folderSaveName + myOneSyncFileData.folder + '/' + myOneSyncFileData.name;
        }

        if (!IsUnderSaveFolder(saveFullName))
        {
            UnityEngine.Debug.LogError("(" + saveFullName + ")");
            return;
        }

        try
        {
            Process.Start(saveFullName);
        }
        catch(System.Exception e)
        {
            Process.Start(folderSaveName);
            UnityEngine.Debug.Log(e);
            UnityEngine.Debug.Log(e.Message);
            UnityEngine.Debug.LogError("(" + saveFullName + ")");
        }
    }

    public void OnClickBtnUpFile()
    {
        string saveFullName;
        btnUpFile.gameObject.SetActive(false);

        if (string.IsNullOrEmpty(myOneSyncFileData.folder))
        {
            saveFullName = folderSaveName + myOneSyncFileData.name;
        }
        else
        {
            saveFullName = string.Format("{0}{1}/{2}", folderSaveName, myOneSyncFileData.folder, myOneSyncFileData.name);
            // The subfolder and the target are both checked before CreateDirectory, so a folder
            // value containing ".." cannot create a directory outside the save folder.
            if (!IsUnderSaveFolder(folderSaveName + myOneSyncFileData.folder) || !IsUnderSaveFolder(saveFullName))
            {
                UnityEngine.Debug.LogError("(" + saveFullName + ")");
                return;
            }

            if (!Directory.Exists(folderSaveName + myOneSyncFileData.folder))
            {
                Directory.CreateDirectory(folderSaveName + myOneSyncFileData.folder);
            }
        }

        if (!IsUnderSaveFolder(saveFullName))
        {
            UnityEngine.Debug.LogError("(" + saveFullName + ")");
            return;
        }

        // url is assigned after url_load, so it wins when both are set. With neither set, the
        // empty string is passed on to the download.
        string u = string.Empty;
        if (!string.IsNullOrEmpty(myOneSyncFileData.url_load))
        {
            u = AddressData.Instance.GetUrl(myOneSyncFileData.url_load);
        }
        if (!string.IsNullOrEmpty(myOneSyncFileData.url))
        {
            u = AddressData.Instance.GetUrl(myOneSyncFileData.url);
        }
        StartCoroutine(DownFileManager.Instance.DownAFile(
            u,
            saveFullName, (float f) =>
            {
                // The cast truncates: a progress of 0.457 shows as 45%.
                btnOpenOrDownFile.text = string.Format("下载中{0}%", (int)(f * 100));
            }, () =>
            {
                // The icon chosen by SetIcon decides the gallery step. Images and videos go into
                // an album named after the current product, under the URL's file name. Other types
                // get no step after download.
                if (icon._defaultTexture == CanvasSpaceOverlay.Instance.panelFileList.texImg)
                {
                    NativeGallery.SaveImageToGallery(saveFullName, CanvasSpaceOverlay.Instance.panelLiCheng.nowDescriptionOfAProduct.name, Path.GetFileName(u),OnSaveToGalleryOver);
                }
                else if (icon._defaultTexture == CanvasSpaceOverlay.Instance.panelFileList.texVideo)
                {
                    NativeGallery.SaveVideoToGallery(saveFullName, CanvasSpaceOverlay.Instance.panelLiCheng.nowDescriptionOfAProduct.name, Path.GetFileName(u), OnSaveToGalleryOver);
                }
                
            }
            ));
    }

    /// <summary>
    /// Resolving folderSaveName plus "_" and then dropping that character keeps the prefix ending
    /// exactly where folderSaveName ends, separator included. With "/data/Save/", "/data/SaveX/f"
    /// fails the ordinal check and "/data/Save/a/f" passes. Any exception from path resolution
    /// counts as outside.
    /// </summary>
    private bool IsUnderSaveFolder(string path)
    {
        try
        {
            string prefix = Path.GetFullPath(folderSaveName + "_");
            prefix = prefix.Substring(0, prefix.Length - 1);
            return Path.GetFullPath(path).StartsWith(prefix, System.StringComparison.Ordinal);
        }
        catch (System.Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Gallery save callback. path is logged only when non-empty, as info on success and as an
    /// error on failure.
    /// </summary>
    public void OnSaveToGalleryOver(bool success, string path)
    {
        if(success)
        {
            btnOpenOrDownFile.text = "在相册中";
            CanvasShow.Instance.panelTiShi.TiShi("保存完成了\n请到相册中查看");
            if (!string.IsNullOrEmpty(path))
            {
                UnityEngine.Debug.Log(path);
            }
        }
        else
        {
            CanvasShow.Instance.panelTiShi.TiShi("保存失败了");
            if (!string.IsNullOrEmpty(path))
            {
                UnityEngine.Debug.LogError(path);
            }
        }
    }

    public Button btnOpenFoder;
    /// <summary>
    /// Acts only on rows showing the folder icon. The "返回上一层" row reloads the panel with no folder;
    /// any other folder row opens the folder named by its label.
    /// </summary>
    public void OnOpenFoder()
    {
        if (icon._defaultTexture == CanvasSpaceOverlay.Instance.panelFileList.texfolder)
        {
            if (textFileName.text == "返回上一层")
            {
                CanvasSpaceOverlay.Instance.panelFileList.Init();
            }
            else
            {
                CanvasSpaceOverlay.Instance.panelFileList.Init(textFileName.text);
            }
        }
    }

    /// <summary>
    /// Sets up a folder row: folder icon, the folder name as label, and no action button.
    /// </summary>
    public void Init(string folder)
    {
        icon._defaultTexture = CanvasSpaceOverlay.Instance.panelFileList.texfolder;
        textFileName.text = folder;
        btnOpenOrDownFile.gameObject.SetActive(false);
    }
    /// <summary>
    /// Sets up the row that returns to the parent level; OnOpenFoder recognizes it by its label.
    /// </summary>
    public void Init()
    {
        icon._defaultTexture = CanvasSpaceOverlay.Instance.panelFileList.texfolder;
        btnOpenOrDownFile.gameObject.SetActive(false);
        textFileName.text = "返回上一层";
    }


    public void SetIcon()
    {
        // ToLower makes matching case-insensitive, so "Photo.JPG" gets the image icon. An unknown
        // extension is logged and leaves the current texture in place.
        string exName = Path.GetExtension(myOneSyncFileData.name).ToLower();
        switch (exName)
        {
            case ".png":
            case ".jpg":
            case ".jpeg":
            case ".psd":
            case ".psb":
            case ".tif":
            case ".tiff":
            case ".ai":
            case ".bmp":
            case ".gif":
                icon._defaultTexture = CanvasSpaceOverlay.Instance.panelFileList.texImg;
                break;
            case ".txt":
            case ".html":
            case ".htm":
                icon._defaultTexture = CanvasSpaceOverlay.Instance.panelFileList.texTxt;
                break;
            case ".dotx":
            case ".doc":
            case ".rtf":
            case ".docx":
                icon._defaultTexture = CanvasSpaceOverlay.Instance.panelFileList.texWord;
                break;
            case ".pdf":
                icon._defaultTexture = CanvasSpaceOverlay.Instance.panelFileList.texPdf;
                break;
            case ".xlsx":
            case ".xls":
                icon._defaultTexture = CanvasSpaceOverlay.Instance.panelFileList.texXlsx;
                break;
            case ".ppt":
            case ".pptx":
                icon._defaultTexture = CanvasSpaceOverlay.Instance.panelFileList.texPpt;
                break;
            case ".zip":
            case ".rar":
            case ".7z":
                icon._defaultTexture = CanvasSpaceOverlay.Instance.panelFileList.texYaSuo;
                break;
            case ".mp3":
            case ".wav":
            case ".ogg":
            case ".aac":
            case ".amr":
                icon._defaultTexture = CanvasSpaceOverlay.Instance.panelFileList.texAudio;
                break;
           case ".avi":
            case ".mov":
            case ".rmvb":
            case ".rm":
            case ".flv":
            case ".mp4":
            case ".3gp":
            case ".ts":
                icon._defaultTexture = CanvasSpaceOverlay.Instance.panelFileList.texVideo;
                break;
            case ".dat":
                icon._defaultTexture = CanvasSpaceOverlay.Instance.panelFileList.texDat;
                break;
            default:
                UnityEngine.Debug.LogWarning(exName);
                break;
        }
    }

    /// <summary>
    /// Starts at negative infinity so the first click can never count as the second of a pair.
    /// </summary>
    float prevTouchTime = float.NegativeInfinity;
    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicks at 10.0 and 10.3 with a 0.5 limit open the folder. The reset means a third quick
        // click starts a new pair instead of opening again. Clicks at 10.0 and 10.6 just make 10.6
        // the new first click.
        if (Time.realtimeSinceStartup - prevTouchTime < timeShuangJi)
        {
            prevTouchTime = float.NegativeInfinity;
            OnOpenFoder();
        }
        else
        { prevTouchTime = Time.realtimeSinceStartup; }
    }
}
