/*
 * Fills one entry from an OnGetYouHuiQuanListData record and loads its image from the URL that
 * AddressData builds from on.image. The button depends on isUse.
 */
using UnityEngine;
using UnityEngine.UI;
using Coffee.UIExtensions;

public class OneYouHuiQuan : ShowHideObject
{
    public Text textUseMoney;
    public Text textMoney;
    public RawImage imgYouHuiQuan;
    public Button btnLing;
    public OnGetYouHuiQuanListData nowOnGetYouHuiQuanListData;

    public void Init(OnGetYouHuiQuanListData on, int isUse=-1)
    {
        nowOnGetYouHuiQuanListData = on;

        textMoney.text = on.name;
        textUseMoney.text = on.description;

        StartCoroutine(ASingletonObject<DownFileManager>.Instance.DownloadImage(null, ASingletonObject<AddressData>.Instance.GetUrl(on.image),true, imgYouHuiQuan));

        // 0 gives "立即使用" and opens panelZhiFu.ShowOpenVip; 1 gives "已使用", a full effect factor and
        // grey text, with no listener. The default -1 leaves the button untouched.
        if (isUse == 0)
        {
            btnLing.GetComponentInChildren<Text>().text = "立即使用";
            btnLing.onClick.AddListener(ASingletonObject<CanvasSpaceOverlay>.Instance.panelZhiFu.ShowOpenVip);
        }
        else if (isUse == 1)
        {
            btnLing.GetComponentInChildren<Text>().text = "已使用";

            GetComponent<UIEffect>().effectFactor = 1;
            btnLing.GetComponentInChildren<Text>().color = Color.gray;
        }
    }

    /// <summary>
    /// Clears the texture and the button listeners when the object goes away.
    /// </summary>
    public void OnDestroy()
    {
        imgYouHuiQuan.texture = null;
        btnLing.onClick.RemoveAllListeners();
    }
}
