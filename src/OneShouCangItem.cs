/*
 * Builds one clickable list entry from an item record and wires every control on it to server
 * calls run as coroutines on NetProbably. Each of InitShouCang, InitMove and InitLook gives the
 * whole entry a different click action, then calls Init. Init fills the name field and wires
 * delete, rename and the edit toggle. Every request sends UserInfo's access token, and most also
 * send panelKanTu2.ShouCangDuiYingGuanXi(). The oldInput field is shared by the Select trigger,
 * the end-edit handler and OnDisable, so an unchanged name sends no request.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 单个收藏项数据脚本
/// </summary>
public class OneShouCangItem : ShowHideObject
{
    public Button btnDelete;
    public InputField input;
    public string oldInput;

    /// <summary>
    /// The click sends the item id together with cid; on reply it shows the returned message s and
    /// updates panelKanTu2 and panelKanTu3. Listeners are added, not replaced, so each call to any
    /// Init method stacks another handler on the same button.
    /// </summary>
    public void InitShouCang(string cid, bool isBianJi,
    OneShouCangItemData oneShouCangItemData)
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            StartCoroutine(ASingletonObject<NetProbably>.Instance.ShouCang(
                 ASingletonObject<UserInfo>.Instance.accessToken, ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.ShouCangDuiYingGuanXi(),
                   cid, oneShouCangItemData.id.ToString(), (s) =>
                   {
                       ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi(s);
                       ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.Init();
                       // Marks panelKanTu3's button with the shouCangDe colour and the "已收藏"
                       // label, then regroups that panel and closes panelShouCang.
                       ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu3.btnShouCang.targetGraphic.color = ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.shouCangDe;
                       ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu3.btnShouCang.GetComponent<Text>().text = "已收藏";
                       ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu3.SArrayGroup();
                       ASingletonObject<CanvasSpaceOverlay>.Instance.panelShouCang.Hide();
                   }));

        });
        Init(isBianJi, oneShouCangItemData);
    }
    /// <summary>
    /// The click moves the record identified by cid and user_collect_id into the item with this id,
    /// then rebuilds panelKanTu2.
    /// </summary>
    public void InitMove(string cid, string user_collect_id, bool isBianJi,
   OneShouCangItemData oneShouCangItemData)
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            StartCoroutine(ASingletonObject<NetProbably>.Instance.
                MoveOneItemToShouCangSpace(ASingletonObject<UserInfo>.Instance.accessToken, cid,
                user_collect_id, oneShouCangItemData.id.ToString(),
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.ShouCangDuiYingGuanXi(), (s) =>
                    {
                        ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("移动成功！");
                        // The hide steps run in the callback handed to panelKanTu2.Init, not
                        // straight after the reply.
                        ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.Init(null, () =>
                        {
                            //先把切换回团队切换菜单界面
                            //以保证在该窗口退出时再退出到主界面
                            AMenu aMenu = FindObjectOfType<AMenu>();
                            if (aMenu)
                            {
                                aMenu.Hide();
                            }

                            ASingletonObject<CanvasSpaceOverlay>.Instance.panelShouCang.Hide();
                        });
                    }));
        });
        Init(isBianJi, oneShouCangItemData);
    }
    /// <summary>
    /// The click loads this item's contents for the page panelKanTu2.pageManager.AskPage, fills
    /// them through InstantiatedDirectory, and closes panelShouCang when done.
    /// </summary>
    public void InitLook(bool isBianJi,
      OneShouCangItemData oneShouCangItemData)
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            // Set before the request starts, so panelKanTu2 already knows which item id it is
            // showing.
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowKanDeShouCang=
            oneShouCangItemData.id;
            StartCoroutine(ASingletonObject<NetProbably>.Instance.GetShouCang(
                ASingletonObject<UserInfo>.Instance.accessToken, ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.ShouCangDuiYingGuanXi(),
                    oneShouCangItemData.id.ToString(), ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.pageManager.AskPage.ToString(),
                    ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.InstantiatedDirectory, ASingletonObject<CanvasSpaceOverlay>.Instance.panelShouCang.Hide));
            // Runs as soon as the coroutine starts, not after the reply, using the name prefixed
            // with ">".
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.ShowAllShouCang( $">{input.text}");
        });
        Init(isBianJi, oneShouCangItemData);
    }
    /// <summary>
    /// 初始化收藏项状态
    /// </summary>
    /// <param name="isBianJi">是否编辑状态</param>
    /// <param name="oneShouCangItemData">收藏数据</param>
    public void Init(bool isBianJi,
        OneShouCangItemData oneShouCangItemData)
    {
        // The name must be in the field before OnBianJi runs, because OnBianJi checks it against
        // "默认".
        input.text = oneShouCangItemData.name;
        btnDelete.onClick.AddListener(() =>
        {
            // Nothing is sent until the confirm dialog is accepted; after a delete,
            // panelShouCang.Init runs as the callback.
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelSelectDown.OnShow("确定要删除此专辑吗？", () =>
            {
                StartCoroutine(ASingletonObject<NetProbably>.Instance.DeleteShouCangSpace(ASingletonObject<UserInfo>.Instance.accessToken,
                    ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.ShouCangDuiYingGuanXi(),
                    oneShouCangItemData.id.ToString(),
                   ASingletonObject<CanvasSpaceOverlay>.Instance.panelShouCang.Init));
            });
        });

        if (isBianJi)
        {
            OnBianJi();
        }

        input.onEndEdit.AddListener((s) =>
        {
            // The input is trimmed first, so an entry of only spaces counts as empty: a notice is
            // shown and no request is sent.
            s = s.Trim();
            if (string.IsNullOrEmpty(s))
            {
                ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("您输入的内容为空！");

                return;
            }
            // oldInput is trimmed on Select, so renaming " A " to "A" sends nothing.
            if (oldInput != s)
            {
                StartCoroutine(ASingletonObject<NetProbably>.Instance.
                    ChangeShouCangSpace(ASingletonObject<UserInfo>.Instance.accessToken, oneShouCangItemData.id.ToString(),
                   s,
                  (msg) =>
                  {
                      ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("修改成功！");
                  }));
            }
        });

        //获取输入框之前未修改时的文本
        input.AddTriggersListener(UnityEngine.EventSystems.EventTriggerType.Select, (b) =>
        {
            oldInput = input.text.Trim();
        });
    }
    public void OnBianJi()
    {
        #region 收藏页面调整

        // The "默认" item is never toggled, so it never gets an editable name or a delete button.
        if (input.text != "默认")
        {
            // Each call flips the state: with delete hidden, isShow is true, so the field becomes
            // editable and delete appears; a second call reverses both.
            bool isShow = !btnDelete.gameObject.activeSelf;
            input.interactable = isShow;
            input.textComponent.raycastTarget = isShow;
            input.placeholder.raycastTarget = isShow;
            btnDelete.gameObject.SetActive(isShow);
        }

        #endregion
    }
    public void OnDisable()
    {
        // Clearing it means the next end-edit compares against the value stored by a fresh Select.
        oldInput = string.Empty;
    }
}
