/*
 * Fills an invitation list panel from an already fetched response: first a summary line with the
 * three invite counts, then one instantiated row per entry under content. On disable the rows are
 * destroyed and the summary is cleared, so each Init starts from an empty list.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class PanelYaoQingMingDan : APanelUniversal
{
    public GameObject prefabItem;
    public Transform content;

    public Text textYaoQingZongShu;

    public OnYaoQingMingDanDataBack data;

    public void Init(OnYaoQingMingDanDataBack oyqmddb)
    {
        Show();

        this.data = oyqmddb;

        textYaoQingZongShu.text =   string.Format("邀约总数：{0}    ",data.data.inviteNumAll) + string.Format("未核销：{0}    ", data.data.inviteNumSuccess) + string.Format("已核销：{0}", data.data.inviteNumConsume) ;
           

        for (int i = 0; i < data.data.list.Count; i++)
        {
            OneYaoQingItem oyqi = GameObject.Instantiate<GameObject>(prefabItem, content).GetComponent<OneYaoQingItem>();
            oyqi.textGongSiMingCheng.text = data.data.list[i].user_company;
            oyqi.textJiaRuShiJian.text = data.data.list[i].jointime;
            oyqi.textIsTongGuo.text = data.data.list[i].lock_text;
            oyqi.textIsHeXiao.text = data.data.list[i].consume == 1 ? "是" : "否";
            // Only the last row shows its bottom element; with 3 entries, only i == 2 turns it on.
            oyqi.buttom.SetActive(i == data.data.list.Count -1);
        }
    }

    public void OnDisable()
    {
        textYaoQingZongShu.text = string.Empty;
       
        content.DestroyChinds();
    }
}
