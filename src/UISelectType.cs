/*
 * Makes a button into a product-category selector for the design panel. On click, the Local_Scene,
 * Local_BG, Local_Flower and Local_Ider types only go through CanvasDesign's VIP check. Every
 * other type resets the panel's selection thumbnail, picks a matching one from the quick-set
 * items, swaps the panel's buttons and opens the sub-category group for its type. It then starts
 * InitChanPin, which fetches the model list for each attached OneGetDatsButton in turn and passes
 * all the results, with the type, to UIView to build the menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary> 
/// 描述：选择产品的方法
/// </summary> 
public class UISelectType : MonoBehaviour
{
	public ObjectData.MeshType meshType;//产品类型（为对应的产品管理）
	public bool iswutaidengguang;//区分屋台的灯光和背景灯光。
	//初始化
	public void Start()
	{
		// Without a Button, no listener is added here, but OnClick can still be called directly
		// because it is public.
		Button btn = GetComponent<Button>();
		if (btn)
		{
			btn.onClick.AddListener(OnClick);
		}
	}
	/// <summary> 
	/// 描述:根据类型控制按钮的展示，根据类型调用update产品，同步菜单按钮
	/// </summary> 
	public void OnClick()
	{
		switch (meshType)
		{
			case ObjectData.MeshType.Local_Scene:			//场景
			case ObjectData.MeshType.Local_BG:				//背景布
			case ObjectData.MeshType.Local_Flower:			//花架
			case ObjectData.MeshType.Local_Ider:			//空调
				CanvasDesign.Instance.IsVipFunction();
				break;
			default:							//除了上面四个之外的类型都会进入默认类型
				// When the design panel is absent, the panel setup is skipped, but the left-panel
				// flag and the product load below still run.
				if (CanvasDesign.Instance.panelZhiNengSheJi)
				{
					//设置选择色块展示
					CanvasDesign.Instance.panelZhiNengSheJi.texSelect._defaultTexture = CanvasDesign.Instance.panelZhiNengSheJi.texHui;
					// This runs after the grey default is set, so the grey texture stays if no
					// quick-set item matches.
					SetTexSelect();
					//关闭相应的菜单
					CanvasDesign.Instance.panelZhiNengSheJi.CloseAllType();
					//隐藏所有按钮，将对应的设置按钮打开
					CanvasDesign.Instance.panelZhiNengSheJi.btnColor.gameObject.SetActive(false);
					// Colour and count buttons are hidden and up/down are shown for every type;
					// the inner switch then changes this per type.
					CanvasDesign.Instance.panelZhiNengSheJi.btnSelectNum.gameObject.SetActive(false);
					CanvasDesign.Instance.panelZhiNengSheJi.btnUp.gameObject.SetActive(true);
					CanvasDesign.Instance.panelZhiNengSheJi.btnDown.gameObject.SetActive(true);
					switch (meshType)
					{
						case ObjectData.MeshType.Back_FinishedLow:  		//背景
							CanvasDesign.Instance.panelZhiNengSheJi.beijingfenlei.SetActive(true);
							break;
						case ObjectData.MeshType.Stage: 	//屋台
							CanvasDesign.Instance.panelZhiNengSheJi.wutaifenlei.SetActive(true);
							// Stage opens its group but then hides the up button that was just
							// shown.
							CanvasDesign.Instance.panelZhiNengSheJi.btnUp.gameObject.SetActive(false);
							break;
						case ObjectData.MeshType.TStage: 	//屋台TT台
							CanvasDesign.Instance.panelZhiNengSheJi.ttaifenlei.SetActive(true);
							break;
						case ObjectData.MeshType.Table: 	//桌子
							// Table, Ider_Air and Transtion open no group and hide lab instead.
							CanvasDesign.Instance.panelZhiNengSheJi.lab.SetActive(false);
							break;
						case ObjectData.MeshType.Flower_Table: //LED桌花
							CanvasDesign.Instance.panelZhiNengSheJi.zhuohuafenlei.SetActive(true);
							break;
						case ObjectData.MeshType.Road:	 //路
							CanvasDesign.Instance.panelZhiNengSheJi.luyinfenlei.SetActive(true);
							break;
                        // Road_China shares the Road group.
                        case ObjectData.MeshType.Road_China:	 //路 
                            CanvasDesign.Instance.panelZhiNengSheJi.luyinfenlei.SetActive(true);
                            break;
                        case ObjectData.MeshType.Ider_Air: //空调
							CanvasDesign.Instance.panelZhiNengSheJi.lab.SetActive(false);
							break;
						case ObjectData.MeshType.Light: //灯光
							CanvasDesign.Instance.panelZhiNengSheJi.dengguangfenlei.SetActive(true);
							// Stage lights also hide the down button.
							if (iswutaidengguang == true)
							{
								CanvasDesign.Instance.panelZhiNengSheJi.btnDown.gameObject.SetActive(false);
							}
							break;
						case ObjectData.MeshType.Transtion: //过渡板
							CanvasDesign.Instance.panelZhiNengSheJi.lab.SetActive(false);
							break;
						case ObjectData.MeshType.Flower_Bg: //LED立体
							CanvasDesign.Instance.panelZhiNengSheJi.beijinghuafenlei.SetActive(true);
							break;
						case ObjectData.MeshType.Flower_Road: //LED下板
							CanvasDesign.Instance.panelZhiNengSheJi.luyinhuafenlei.SetActive(true);
							break;
						default:
							break;
					}
				}
				ShowLine.Self.uileft.state_2 = true;
				//同步菜单按钮
				CanvasDesign.Instance.StartCoroutine(InitChanPin());
				break;
		}
	}
	public IEnumerator InitChanPin()
	{
		var compents = GetComponents<OneGetDatsButton>();
		if (compents != null)
		{
			ASingletonObject<CanvasShow>.Instance.panelWait.OnShow("资源加载中，请稍后...");
			List<OneChanPin> chanPins = new List<OneChanPin>();
			// Requests run one at a time: each yield waits for the current list before the next
			// request starts, and i advances only after that wait.
			for (var i = 0; i < compents.Length;)
			{
				Debug.Log(compents[i].oneId + "\t" + compents[i].twoId + compents[i].key + compents[i].smallKey);
				// The callback appends the returned products in order, so if two buttons return 3
				// and 2 items, UIView gets 5 items, with the first button's items first.
				yield return ASingletonObject<NetProbably>.Instance.GetMoXingLieBiaoFileName(compents[i].oneId, compents[i].twoId, null, c =>
					{
						for (var k = 0; k < c.Count; k++)
						{
							chanPins.Add(c[k]);
						}
					});
				i++;
			}
			//加载完后，执行初始化菜单
			UIView.Self.Init(meshType, chanPins);
		}
	}
	/// <summary> 
	/// 描述：获取选择出来的产品
	/// </summary> 
	public void SetTexSelect()
	{
		// Takes the first quick-set item whose isWuTai flag equals iswutaidengguang and whose
		// product remark type equals meshType, and uses its video display texture as the selection
		// thumbnail.
		foreach (QuickSetItem q in QuickSet.Self.items)
		{
			OneChanPin chanPin = q.chanpin;
			// Items with no product or no remark are skipped.
			if (iswutaidengguang == true && q.isWuTai == true && chanPin != null && chanPin.ChanPinRemark != null && chanPin.ChanPinRemark.type == this.meshType)
			{
				CanvasDesign.Instance.panelZhiNengSheJi.texSelect._defaultTexture = q.GetComponent<RenderHeads.Media.AVProVideo.DisplayUGUI>().mainTexture;
				break;
			}
			else if (iswutaidengguang == false && q.isWuTai == false && chanPin != null && chanPin.ChanPinRemark != null && chanPin.ChanPinRemark.type == this.meshType)
			{
				CanvasDesign.Instance.panelZhiNengSheJi.texSelect._defaultTexture = q.GetComponent<RenderHeads.Media.AVProVideo.DisplayUGUI>().mainTexture;
				break;
			}
		}
	}
}
