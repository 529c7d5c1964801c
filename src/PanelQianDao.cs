/*
 * Builds a 42-cell calendar of the current month and shows the user's sign-in state on it. Each
 * enable instantiates fresh cells, numbers them for this month, then asks the server for the
 * signed days, rule, score and streak. The callbacks mark the signed cells and set the button.
 * Pressing the button posts a sign-in, shows the success popup and fetches the state again.
 * Disabling clears both lists and destroys the cells, so the next enable rebuilds them.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelQianDao : APanelUniversal {

    public Text textTime;

    // 预制体
    public GameObject _item;
    public Transform _itemParent;

    // 对象池
    private List<GameObject> _dateItems = new List<GameObject>();
    // 存储签到的对象
    private List<GameObject> _realDateItems = new List<GameObject>();

    // 42格
    private const int _totalDateNum = 42;

    // 签到按钮
    public Button btnQianDao;

    // 签到成功面板
    public GameObject panelQianDaoChengGong;

    // 签到成功确定按钮
    public Button btnQianDaoChengGongOk;

    // 签到积分
    public Text textAdd;

    // 连续签到
    public Text textLianXu;

    // 描述
    public Text textAMsg;

    // 规则描述
    public Text textGuiZe;

    // 累计积分
    public Text textLeiJiJiFen;

    // 规则
    public Button btnHuoQu;

    public override void OnEnable()
    {
        base.OnEnable();
        // 创建对象池
        for (int i = 0; i < _totalDateNum; i++)
        {
            GameObject item = Instantiate(_item, _itemParent);
            item.name = "Item" + (i + 1);
            _dateItems.Add(item);
        }
        // 生成日历
        CreateCalendar();
        // 获得签到状态
        GetQianDaoShuJV();
    }
    public override void Start()
    {
        base.Start();
        btnQianDao.onClick.AddListener(OnClickBtnQianDao);
        btnQianDaoChengGongOk.onClick.AddListener(() =>
        {
            panelQianDaoChengGong.SetActive(false);
        });
        btnHuoQu.onClick.AddListener(CanvasSpaceOverlay.Instance.panelDuiHuanGuiZe.Show);
    }

    // 点击了签到
    public void OnClickBtnQianDao()
    {
        StartCoroutine(NetProbably.Instance.QianDao(UserInfo.Instance.accessToken, UserInfo.Instance.userId, OnQianDao));
    }

    /// <summary>
    /// The reward and message fill the popup, then the state is fetched again so the cells, score
    /// and button match the new sign-in. panelSettingGeRenZhongXin is refreshed only if its
    /// GameObject is active.
    /// </summary>
    public void OnQianDao(OneQianDaoBackData obj)
    {
        textAdd.text = string.Format("+{0}", obj.reward);
        textAMsg.text = obj.msg;
        panelQianDaoChengGong.SetActive(true);
        // 刷新状态
        GetQianDaoShuJV();
        // 刷新界面
        if (CanvasSpaceOverlay.Instance.panelSettingGeRenZhongXin.gameObject.activeSelf)
        {
            CanvasSpaceOverlay.Instance.panelSettingGeRenZhongXin.GetGeRenXinXi();
        }
    }

    // 获得签到数据
    public void GetQianDaoShuJV()
    {
        // Both requests start at once, and their callbacks may arrive in either order. Each
        // callback writes different fields, so neither depends on the other.
        StartCoroutine(NetProbably.Instance.QianDaoShuJv(UserInfo.Instance.accessToken, UserInfo.Instance.userId, OnQianDaoShuJv));
        StartCoroutine(NetProbably.Instance.QianDaoXinXi(UserInfo.Instance.accessToken, UserInfo.Instance.userId, OnQianDaoXinXi));
    }

    // 获得签到数据回调
    public void OnQianDaoShuJv(OneQianDaoShuJv obj)
    {
        // 当前已签到过的 变化为选中
        for (int i = 0; i < obj.data.days.Count; i++)
        {
            // Server days are 1-based day-of-month numbers and map to index day-1 in
            // _realDateItems. Enabling that cell's DisplayUGUI is how a signed day is shown.
            _realDateItems[obj.data.days[i] - 1].GetComponent<RenderHeads.Media.AVProVideo.DisplayUGUI>().enabled = true;
        }
        textGuiZe.text = obj.data.rule;
        textLeiJiJiFen.text = string.Format("累积积分：{0}分", obj.data.userInfo.score);

        // When is_sign is 1, the button is relabelled and disabled. Any other value plays the
        // UIShiny effect instead.
        if (obj.data.is_sign == 1)
        {
            btnQianDao.GetComponentInChildren<Text>().text = "今天已经签到";
            btnQianDao.interactable = false;
        }
        else
        {
            btnQianDao.GetComponent<Coffee.UIExtensions.UIShiny>().Play();
        }

        CanvasSpaceOverlay.Instance.panelMain.panelMainTitle.isQianDao.SetActive(obj.data.is_sign == 0);
    }

    // 获得签到信息
    public void OnQianDaoXinXi(OneQianDaoXinXiDataBack oqdxxdb)
    {
        textLianXu.text = string.Format("连续签到 {0} 天", oqdxxdb.data.lianxu);
    }

    public void CreateCalendar()
    {
        // 获取本月一号
        DateTime now = DateTime.Now;
        // 使用Adddays来计算本月的时间
        DateTime monthFirstDay = now.AddDays(-(now.Day - 1));
        // 将DayOfWeek举例表转换为int类型 星期天 = 0，星期一=1
        int dayOfWeek = (int)monthFirstDay.DayOfWeek;

        // index counts the days placed so far, so AddDays(index) is the date for the next cell.
        // Example: in a 30-day month whose 1st is a Wednesday (dayOfWeek 3), cells 0–2 are
        // stripped and cells 3–32 show 1–30. At cell 33 the date rolls into the next month, so
        // cells 33–41 are stripped. 42 cells cover the worst case of a 6-day offset plus 31 days.
        int index = 0;
        for (int i = 0; i < _totalDateNum; i++)
        {
            // 只有大于一号所在的星期的下标 才可以显示
            if (i >= dayOfWeek)
            {
                DateTime dt = monthFirstDay.AddDays(index);
                if (dt.Month == monthFirstDay.Month)
                {
                    _dateItems[i].GetComponentInChildren<Text>().text = (++index).ToString();
                    // _realDateItems holds only the numbered cells, in day order, which is what
                    // OnQianDaoShuJv's day-1 indexing relies on.
                    _realDateItems.Add(_dateItems[i]);
                }
                else
                {
                    // 不是这个月销毁游戏物体 但是保留RectTransform和CanvasRenderer组件
                    DestroyAllComponent(_dateItems[i].transform);
                }
            }
            else
            {
                // 不是这个月销毁游戏物体 但是保留RectTransform和CanvasRenderer组件
                DestroyAllComponent(_dateItems[i].transform);
            }
        }

        textTime.text = string.Format("{0}年{1}月{2}日", now.Year, now.Month, now.Day);
    }

    // 销毁组件
    public void DestroyAllComponent(Transform obj)
    {
        // Destroy takes effect at the end of the frame, so childCount and the GetChild indices
        // stay stable during this loop.
        for (int i = 0; i < obj.childCount; i++)
        {
            Destroy(obj.GetChild(i).gameObject);
        }
        Component[] components = obj.GetComponents<Component>();
        for (int i = 0; i < components.Length; i++)
        {
            // Keeping these two components leaves the cell as an empty rect instead of removing
            // it. It therefore keeps its sibling position, and the numbered cells after it keep
            // their place.
            if (!components[i].GetType().Equals(typeof(RectTransform)) && !components[i].GetType().Equals(typeof(CanvasRenderer)))
            {
                Destroy(components[i]);
            }
        }
    }

    public void OnDisable()
    {
        // OnEnable instantiates 42 new cells every time. Both lists must be emptied here, or
        // _dateItems would grow past 42 and its first indices would still point at the old cells.
        _dateItems.Clear();
        _realDateItems.Clear();
        _itemParent.DestroyChinds();
    }
}
