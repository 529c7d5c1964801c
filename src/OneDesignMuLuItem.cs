/*
 * A catalogue item for one product. It shows the product's name, sends both item clicks and
 * favourite clicks to the VIP prompt, and shows the favourite button's "Tip" child only while the
 * pointer is over it. It then loads the product thumbnail from the local persistent folder.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OneDesignMuLuItem : MonoBehaviour
{
    public DisplayUGUI img;
    public Text text;
    public Button btnShouCang;
    public OneChanPin chanPin;
    public IEnumerator Start()
    {
        text.text = chanPin.name;
        this.GetComponent<Button>().onClick.AddListener(CanvasDesign.Instance.IsVipFunction);
        btnShouCang.onClick.AddListener(CanvasDesign.Instance.IsVipFunction);
        btnShouCang.AddTriggersListener(EventTriggerType.PointerEnter, b => {
            btnShouCang.transform.Find("Tip").gameObject.SetActive(true);
        });
        btnShouCang.AddTriggersListener(EventTriggerType.PointerExit, b => {
            btnShouCang.transform.Find("Tip").gameObject.SetActive(false);
        });
        // Start finishes only after the thumbnail has loaded.
        yield return DownTu();
    }

    public IEnumerator DownTu()
    {
        string fileName = chanPin.url5.Remove(0, chanPin.url5.LastIndexOf("/") + 1);
        string url = string.Format("file://{0}{1}{2}", VersionController.Instance.persistentDataPath,
            Path.DirectorySeparatorChar, fileName);
        while (true)
        {
            // The load is cached by version, and the loop tries again until a texture comes back.
            using (WWW www =WWW.LoadFromCacheOrDownload(url,VersionController.Instance.version))
            {
                yield return www;
                if (www.texture)
                {
                    // Sets the background tint to white once the image is there.
                    GetComponent<Image>().color = Color.white;
                    img.CurrentTexture = www.texture;
                    break;
                }
            }
        }
    }
}
