using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 版本更新
/// </summary>
public class PanelVersion : APanelUniversalOnEnable
{
    public const string version = "2.1";
    public Text textCenter;
    public Button btnUp;
    public Button btnExit;
    public Text textJinDu;
    public Image imgJinDu;

    public const string apkVersion = "2";
    public void Start()
    {
        btnExit.onClick.AddListener(GameManager.Instance.RealQuit);
    }

    public void Init(OnUpDataBack oudb)
    {
        if (oudb.data.version != version)
        {
            Show();
            textCenter.text = oudb.data.remark;
            btnUp.onClick.AddListener(() =>
            {
                btnUp.interactable = false;
                OnClickBtnUp(oudb);
            });
        }
    }

    public void OnClickBtnUp(OnUpDataBack oudb)
    {
    }

    public IEnumerator OnDownNewVersion(string url)
    {
        using (WWW _downloader = new WWW(url))
        {
            long length = 0;
            var savePath = System.IO.Path.Combine(Application.persistentDataPath, "zaltador.apk").Replace("\\", "/");
            var fs = System.IO.File.Create(savePath);
            while (true)
            {
                if (!_downloader.responseHeaders.ContainsKey("Content-Length") || length < _downloader.responseHeaders["Content-Length"].AsInt())
                {
                    long current = _downloader.bytesDownloaded;
                    var speed = current - length;
                    length = current;
                    textJinDu.text = GetSpeedText(speed);
                    imgJinDu.fillAmount = _downloader.progress;
                    if (_downloader.isDone)
                    {
                        Debug.Log("下载结束：" + length);
                        break;
                    }
                    else
                        yield return new WaitForSeconds(0.3f);
                }
                else
                    break;
            }
            yield return _downloader;
            using (fs) fs.Write(_downloader.bytes, 0, _downloader.bytes.Length);
            yield return null;
        }

    }

    public string GetSpeedText(long speed)
    {
        double size;
        string text;
        if (speed > 1024)
        {
            size = ((float)speed) / 1024;
            text = "K/秒";
            if (size > 1024)
            {
                text = "M/秒";
                size = size / 1024;
            }
        }
        else
        {
            size = (float)speed;
            text = "B/秒";
        }
        return size.ToString("n2") + text;
    }


    public IEnumerator DownAndInstallApk(OnGetAItemDataBack ogadb)
    {
        using (WWW _downloader = new WWW(ogadb.data.url))
        {
            long length = 0;
            string apkName = ogadb.data.id + ".apk";
            var savePath = System.IO.Path.Combine(Application.persistentDataPath, "apk", apkName).Replace("\\", "/");

            if (!System.IO.File.Exists(savePath))
            {
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(savePath);
                fileInfo.Directory.Create();
                var fs = fileInfo.Create();
                yield return _downloader;
                while (true)
                {
                    if (length < _downloader.responseHeaders["Content-Length"].AsInt())
                    {
                        long current = _downloader.bytesDownloaded;
                        textJinDu.text = string.Format(" -{0}-{1}\t",
                            GetSpeedText(current - length),
                            GetSpeedText(_downloader.responseHeaders["Content-Length"].AsInt()));
                        length = current;
                        imgJinDu.fillAmount = _downloader.progress;
                        if (_downloader.isDone)
                        {
                            Debug.Log("下载结束：" + length);
                            break;
                        }
                        else
                            yield return new WaitForSeconds(0.3f);
                    }
                    else
                        break;
                }
                using (fs) fs.Write(_downloader.bytes, 0, _downloader.bytes.Length);
                yield return null;
            }
            CanvasShow.Instance.panelTiShi.TiShi(string.Format("点击确定开始安装，完成后才能使用哦！"), "下载完成", () =>
            {
                var actionSecond = new UnityEngine.Events.UnityAction(() =>
                {
                    Interaction.Instance.InstallApp(savePath);
                });
                CanvasShow.Instance.panelTiShi.TiShi("再次确认", "继续吗", actionSecond, actionSecond);
            });
        }
    }
}
