using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary> 下载记录、消费记录、余额查询：按标题取对应的记录 </summary>
public class PanelXiaZaiJiLuOrChongZhiXiaoFei : APanelUniversal
{
    public Text textTitle;
    public Text textContent;

    public void OnGetData()
    {
        // Cleared first, so old records do not show while the request runs.
        textContent.text = string.Empty;
        UserInfo userInfo = ASingletonObject<UserInfo>.Instance;
        NetProbably net = ASingletonObject<NetProbably>.Instance;
        // The title text picks the query. Any title other than these two goes to the balance
        // query.
        if (textTitle.text == "下载记录")
        {
            StartCoroutine(net.XiaZaiJiLu(userInfo.accessToken, userInfo.userId, "1", OnGetXiaZaiJiLu));
        }
        else if (textTitle.text == "消费记录")
        {
            StartCoroutine(net.XiaoFeiJiLu(userInfo.accessToken, userInfo.userId, "1", OnGetXiaoFeiJiLu));
        }
        else
        {
            StartCoroutine(net.ZaltaDorBiLieBiao(userInfo.accessToken, userInfo.userId, o => textContent.text = "余额：" + o.data.userCurrency));
        }
    }

    public void OnGetXiaZaiJiLu(List<OnXiaZaiJiLuData> list)
    {
        StringBuilder sb = new StringBuilder();
        // A null list shows an empty text.
        foreach (OnXiaZaiJiLuData one in list ?? new List<OnXiaZaiJiLuData>())
        {
            sb.AppendLine(Tools.ToTime((int)one.createtime) + "  " + one.name);
        }
        textContent.text = sb.ToString();
    }

    public void OnGetXiaoFeiJiLu(OnXiaoFeiJiLuDataBack o)
    {
        StringBuilder sb = new StringBuilder();
        foreach (OnXiaoFeiJiLuData one in o.data ?? new List<OnXiaoFeiJiLuData>())
        {
            sb.AppendLine(one.create_time + "  " + one.name + "  " + one.total_amount);
        }
        textContent.text = sb.ToString();
    }

    public void MoveOut()
    {
        // Slides to x 721 over 0.5 s, then calls base.Hide. Calling Hide here would run the
        // override again and slide forever.
        LeanTween.moveX(GetComponent<RectTransform>(), 721.0f, 0.5f).setOnComplete(base.Hide);
    }

    /// <summary> 关闭时个人中心移回 </summary>
    public override void Hide()
    {
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelSettingGeRenZhongXin.panelGeRenZhongXin.MoveIn();
        MoveOut();
    }
}
