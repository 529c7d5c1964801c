using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary> 消息列表 </summary>
public class PanelXiaoXiLieBiao : APanelUniversal
{
    public Text textContent;

    public override void OnEnable()
    {
        // The base call keeps the panel moved to the front.
        base.OnEnable();
        // Any VIP type other than None is sent as "1".
        string isVip = ASingletonObject<UserInfo>.Instance.vipType == VipType.None ? "0" : "1";
        StartCoroutine(ASingletonObject<NetProbably>.Instance.GetXiaoXiLieBiao("1", isVip, OnGetXiaoXiLieBiao));
    }

    public void OnGetXiaoXiLieBiao(OnXiaoXiLieBiaoDataBack o)
    {
        StringBuilder sb = new StringBuilder();
        // A null list gives an empty text, but o.data itself must not be null.
        if (o.data.list != null)
        {
            foreach (OnXiaoXiLieBiaoData one in o.data.list)
            {
                sb.AppendLine(one.content);
            }
        }
        textContent.text = sb.ToString();
    }
}
