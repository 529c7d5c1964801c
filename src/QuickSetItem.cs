/*
 * Drives one cell of the quick-set grid, which holds a product, a preview texture and a delete
 * button. Deleting reads the product's mesh type, and for static lights the isWuTai flag, to
 * relabel the cell with its category name and destroy the matching lists on
 * DealWithTheQuickSet.Self. It then empties the cell and grays both its preview and the panel's
 * selection preview. Last, it refills DealWithTheQuickSet.Self.chanPins from every QuickSet item,
 * so the shared array matches the grid.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using RenderHeads.Media.AVProVideo;

//快捷设计每个模块色块状态
public class QuickSetItem : MonoBehaviour
{
    public RenderHeads.Media.AVProVideo.DisplayUGUI texture; //这个小方格的图片
    public TextMeshProUGUI label;  //这个模块的名字
    public Button btn_delete; //删除图标
    public OneChanPin chanpin; //内容
    /// <summary>
    /// Chooses between the side-lighting and stage-lighting branches for static lights; other mesh
    /// types ignore it.
    /// </summary>
    public bool isWuTai;
    void Start()
	{
        // Start runs once per component, so Delete is bound to the button a single time.
        btn_delete.onClick.AddListener(Delete);
    }

    //小方格上的删除按钮
    public void Delete()
    {
        // A cell that is already empty, or whose product has no remark, ignores the click: nothing
        // is cleared, grayed or resynced.
        if (chanpin != null && chanpin.ChanPinRemark != null)
        {
            //背景
            if (chanpin.ChanPinRemark.type == ObjectData.MeshType.Back_FinishedLow)
            {
                label.text = "背景";
                DealWithTheQuickSet.Self.DestroyList(DealWithTheQuickSet.Self.listbg);
                DealWithTheQuickSet.Self.DestroyList(DealWithTheQuickSet.Self.listqiandaoqu);
                DealWithTheQuickSet.Self.DestroyList(DealWithTheQuickSet.Self.listbchangwaiqu);
                DealWithTheQuickSet.Self.DestroyList(DealWithTheQuickSet.Self.listqiandaozhuo);
            }
            //舞台
            else if (chanpin.ChanPinRemark.type == ObjectData.MeshType.Stage)
            {
                label.text = "舞台";
                DealWithTheQuickSet.Self.DestroyList(DealWithTheQuickSet.Self.listwutai);
            }
			//T台
			else if (chanpin.ChanPinRemark.type == ObjectData.MeshType.TStage)
			{
				label.text = "T台";
				DealWithTheQuickSet.Self.DestroyList(DealWithTheQuickSet.Self.listttai);
			}
			//路引
			else if (chanpin.ChanPinRemark.type == ObjectData.MeshType.Road)
			{
				label.text = "路引";
				DealWithTheQuickSet.Self.DestroyList(DealWithTheQuickSet.Self.listRoad);
			}
			//交接区
			else if (chanpin.ChanPinRemark.type == ObjectData.MeshType.Transtion)
			{
				// This case only resets the label; no list is destroyed.
				label.text = "交接区";
			}
			//桌椅
			else if (chanpin.ChanPinRemark.type == ObjectData.MeshType.Table)
			{
				label.text = "桌椅";
				DealWithTheQuickSet.Self.DestroyList(DealWithTheQuickSet.Self.listtable);
			}
			//桌花
			else if (chanpin.ChanPinRemark.type == ObjectData.MeshType.Flower_Table)
			{
				label.text = "桌花";
				DealWithTheQuickSet.Self.DestroyList(DealWithTheQuickSet.Self.listzhuohua);
			}
			//吊顶
			else if (chanpin.ChanPinRemark.type == ObjectData.MeshType.Ider_Air)
			{
				label.text = "吊顶";
				DealWithTheQuickSet.Self.DestroyList(DealWithTheQuickSet.Self.listdiaoding);
			}
			//侧面/舞台灯光
			else if (chanpin.ChanPinRemark.type == ObjectData.MeshType.Light && chanpin.ChanPinRemark.lightClass == ObjectData.LightClass.Static && !isWuTai)
			{
				label.text = "侧面灯光";
				DealWithTheQuickSet.Self.DestroyList(DealWithTheQuickSet.Self.listdengguang);
			}
			else if (chanpin.ChanPinRemark.type == ObjectData.MeshType.Light && chanpin.ChanPinRemark.lightClass == ObjectData.LightClass.Static && isWuTai)
			{
				label.text = "舞台灯光";
				DealWithTheQuickSet.Self.DestroyList(DealWithTheQuickSet.Self.listwutaidengguang);
			}
			//背景花
			else if (chanpin.ChanPinRemark.type == ObjectData.MeshType.Flower_Bg)
			{
				label.text = "背景花";
				DealWithTheQuickSet.Self.DestroyList(DealWithTheQuickSet.Self.listbgFlower);
			}
			//路引花
			else if (chanpin.ChanPinRemark.type == ObjectData.MeshType.Flower_Road)
			{
				label.text = "路引花";
				DealWithTheQuickSet.Self.DestroyList(DealWithTheQuickSet.Self.listRoadFlower);
			}

			// Reached for any mesh type, even one no branch matched, so the cell is emptied
			// whether or not a list was cleared.
			chanpin = null;
            this.texture._defaultTexture = CanvasDesign.Instance.panelZhiNengSheJi.texHui;
			CanvasDesign.Instance.panelZhiNengSheJi.texSelect._defaultTexture = CanvasDesign.Instance.panelZhiNengSheJi.texHui;

			// Copies index by index, so chanPins needs at least as many slots as
			// QuickSet.Self.items; the cleared cell now contributes null.
			for (int i = 0; i < QuickSet.Self.items.Length; i++)
            {
                DealWithTheQuickSet.Self.chanPins[i] = QuickSet.Self.items[i].chanpin;
            }
        }
    }
}
