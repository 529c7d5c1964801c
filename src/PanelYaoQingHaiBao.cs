/*
 * Shows a per-user invitation poster while the panel is enabled, and wires the save and share
 * buttons to it. On enable it asks the network singleton for the poster item. SetHaiBao then
 * builds a watermarked image URL from the user id and the item's picture URL, downloads the image,
 * displays it and writes it as a PNG into the temporary cache. Both button handlers read that
 * cached file path, so they act only after a successful download. OnDisable clears the texture and
 * handlers and calls OnSetHengPing, the counterpart of the OnSetShuPing call made on enable.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections;
using System.IO;
using CodeQiniu.FileOp;
using RenderHeads.Media.AVProVideo;

public class PanelYaoQingHaiBao : APanelUniversal
{
    public DisplayUGUI img;
    public Button btnBaoCun;
    public Button btnFenXiang;

    public override void OnEnable()
    {
        base.OnEnable();
        StartCoroutine(ASingletonObject<NetProbably>.Instance.GetAItem("邀请海报", new System.Action<OnGetAItemDataBack>(ogadb =>
        {
                     StartCoroutine(this.SetHaiBao(ogadb));
 
        })
        ));
        ASingletonObject<DiversionRate>.Instance.OnSetShuPing();

    }

    public override void Start()
    {
        base.Start();
        btnBaoCun.GetComponentInChildren<Text>().text = "保存到相册";

    }

    public IEnumerator SetHaiBao(OnGetAItemDataBack ogadb )
    {
         
        MixingWaterMarker mk = new MixingWaterMarker(ASingletonObject<UserInfo>.Instance.userId, ogadb.data.PictureUrl);
        string url = mk.MakeRequest();

        using (WWW www = new WWW(url))
        {
            yield return www;
            // On a download error the coroutine stops quietly, so neither button gets a handler
            // that points to a file.
            if (!string.IsNullOrEmpty(www.error))
                yield break;

            string savePath = Application.temporaryCachePath + "/汇美邀请海报.png";
            Texture2D haiBao = www.texture;
            img._defaultTexture = haiBao;
            File.WriteAllBytes(savePath, haiBao.EncodeToPNG());

            // Old handlers are removed first, so reopening the panel does not stack duplicate save
            // actions.
            btnBaoCun.onClick.RemoveAllListeners();
            btnBaoCun.onClick.AddListener(() => {
                NativeGallery.SaveImageToGallery(savePath, "汇美邀请海报","汇美邀请海报.png", (success,path) =>
                {
                        if (success)
                    {

                        ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("保存成功！");
                        if (!string.IsNullOrEmpty(path))
                        {
                            Debug.Log(path);
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(path))
                        {
                            Debug.LogError(path);
                        }
                    }
                }  
                );

            });

            btnFenXiang.onClick.RemoveAllListeners();
            btnFenXiang.onClick.AddListener(() => {
                // Sharing goes only to the one app package checked here; when it is not installed,
                // a notice is shown instead.
                if (NativeShare.TargetExists("com.tencent.mm"))
                {
                     new NativeShare().AddFile(savePath)
                    .AddTarget("com.tencent.mm")
                    .Share();


               }
               else
                {
                    ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("您没有安装微信");

                }
            });
        }

    }
 

    public void OnDisable()
    {
        img._defaultTexture = null;
        btnBaoCun.onClick.RemoveAllListeners();
        btnFenXiang.onClick.RemoveAllListeners();
        // The instance is tested for existence first, since Unity objects can already be destroyed
        // during teardown.
        if(ASingletonObject<DiversionRate>.Instance)
        ASingletonObject<DiversionRate>.Instance.OnSetHengPing();

    }



}
