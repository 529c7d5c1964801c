/*
 * Drives an on-screen tutorial overlay that highlights one control at a time with a flashing frame
 * (kuangXuan), a bouncing pointer (shouZhiTou) and a hint text (textTiShi). Enabling the panel
 * starts the pointer bounce and a self-restarting coroutine that recolours the frame's children.
 * Each positioning method sets the frame's place and size, then hands MoveShouZhiTou a callback
 * that puts the pointer and text in place before the bounce restarts. OnClickOneItem takes the
 * next target from the singleton CanvasDesign's panelZhiNengSheJi, and OnDisable stops all tweens
 * and coroutines and resets the pointer and text.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using System;

/// <summary>
/// The xLua Hotfix attribute on the class and on each method lets xLua replace their bodies with
/// Lua code at runtime.
/// </summary>
[XLua.Hotfix]
public class PanelDesignGuide : APanelUniversalOnEnable
{

	#region Protected Property

	#endregion

	#region Protected Field

	#endregion

	#region Public Property

	#endregion

	#region Public Field
	/// <summary>
	/// Pointer object that every positioning call moves and that LeanTween bounces vertically; its
	/// scale sign decides which way it faces.
	/// </summary>
	public GameObject shouZhiTou;
	/// <summary>
	/// Highlight frame; OnClickOneItem acts only while it is active, and ShinyKuangXuan recolours
	/// each of its children.
	/// </summary>
	public RectTransform kuangXuan;
	public Text textTiShi;
	#endregion

	#region Public Indexer

	#endregion

	#region Protected Constructor

	#endregion

	#region Public Constructor

	#endregion

	#region Protected Method
	/// <summary>
	/// Runs the base enable logic, starts the bounce from wherever the pointer currently sits, and
	/// starts the frame's 0.5-second colour cycle.
	/// </summary>
	public override void OnEnable()
	{
		base.OnEnable();

		MoveShouZhiTou();
		StartCoroutine(ShinyKuangXuan(0.5f));
	}

	#endregion

	#region Public Method


	#region public void OnClickOneItem()
	/// <summary>
	/// Moves the guide to the next active button in panelZhiNengSheJi and does nothing while the
	/// frame is hidden. The button's TextMeshPro label picks the case, so the case strings must
	/// match the button labels exactly.
	/// </summary>
	[XLua.Hotfix]
	public void OnClickOneItem()
	{
		if (this.kuangXuan.gameObject.activeSelf)
		{
			// A null result means no further step button is active, and the else branch then
			// points at btnShengCheng.
			Button btnButton = ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.GetNextActiveButton();
			if (btnButton)
			{
				string btnName = btnButton.GetComponentInChildren<TextMeshProUGUI>().text;
				switch (btnName)
				{
					case "T台":
						// Frame offset (-12, 12) is multiplied by the canvas x scale so it stays
						// the same on screen; at scale 0.5 the frame sits 6 world units left of
						// and above the button.
						this.kuangXuan.transform.position = ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.btnTTai.transform.position + new Vector3(-12f, 12f) * ASingletonObject<CanvasDesign>.Instance.transform.localScale.x;
						this.kuangXuan.sizeDelta = new Vector2(80, 60);
						// Resets any mirroring left by the final-step branch, which gives the
						// pointer negative x and y scale.
						shouZhiTou.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);

						// The callback runs after the old bounce is cancelled and before the new
						// one starts, so the pointer's new position becomes the base of its
						// bounce.
						MoveShouZhiTou(() =>
						{
							this.textTiShi.transform.localScale = Vector3.one;
							this.shouZhiTou.transform.position = this.kuangXuan.transform.position + new Vector3(32,-50) * ASingletonObject<CanvasDesign>.Instance.transform.localScale.x;
						});

						this.textTiShi.text = "点击选择T台";

						// Points the unmask cutout at the same button, so only the highlighted
						// control shows through.
						ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.unmask.fitTarget = ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.btnTTai.GetComponent<RectTransform>();


						break;
					case "背景":
						this.kuangXuan.transform.position = ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.btnZhuBeiJing.transform.position + new Vector3(-12f, 12f) * ASingletonObject<CanvasDesign>.Instance.transform.localScale.x;
						this.kuangXuan.sizeDelta = new Vector2(94, 60);
						shouZhiTou.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);

						MoveShouZhiTou(() =>
						{
							this.textTiShi.transform.localScale = Vector3.one;
							this.shouZhiTou.transform.position = this.kuangXuan.transform.position + new Vector3(32,-50) * ASingletonObject<CanvasDesign>.Instance.transform.localScale.x;
						});

						this.textTiShi.text = "点击选择背景";

						ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.unmask.fitTarget = ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.btnZhuBeiJing.GetComponent<RectTransform>();
						break;
					case "背景花":
						this.kuangXuan.transform.position = ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.btnZhuBeiJingHua.transform.position + new Vector3(-12f, 12f) * ASingletonObject<CanvasDesign>.Instance.transform.localScale.x;
						this.kuangXuan.sizeDelta = new Vector2(108, 60);
						shouZhiTou.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);

						MoveShouZhiTou(() =>
						{
							this.textTiShi.transform.localScale = Vector3.one;
							this.shouZhiTou.transform.position = this.kuangXuan.transform.position + new Vector3(32,-50) * ASingletonObject<CanvasDesign>.Instance.transform.localScale.x;
						});

						this.textTiShi.text = "点击选择背景花";

						ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.unmask.fitTarget = ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.btnZhuBeiJingHua.GetComponent<RectTransform>();
						break;
					case "路引":
						this.kuangXuan.transform.position = ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.btnLuYin.transform.position + new Vector3(-12f, 12f) * ASingletonObject<CanvasDesign>.Instance.transform.localScale.x;
						this.kuangXuan.sizeDelta = new Vector2(94, 60);
						shouZhiTou.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);

						MoveShouZhiTou(() =>
						{
							this.textTiShi.transform.localScale = Vector3.one;
							this.shouZhiTou.transform.position = this.kuangXuan.transform.position + new Vector3(32,-50) * ASingletonObject<CanvasDesign>.Instance.transform.localScale.x;
						});

						this.textTiShi.text = "点击选择路引";

						ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.unmask.fitTarget = ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.btnLuYin.GetComponent<RectTransform>();
						break;
					case "路引花":
						this.kuangXuan.transform.position = ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.btnLuYinHua.transform.position + new Vector3(-12f, 12f) * ASingletonObject<CanvasDesign>.Instance.transform.localScale.x;
						this.kuangXuan.sizeDelta = new Vector2(108, 60);
						shouZhiTou.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);

						MoveShouZhiTou(() =>
						{
							this.textTiShi.transform.localScale = Vector3.one;
							this.shouZhiTou.transform.position = this.kuangXuan.transform.position + new Vector3(32,-50) * ASingletonObject<CanvasDesign>.Instance.transform.localScale.x;
						});

						this.textTiShi.text = "点击选择路引花";

						ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.unmask.fitTarget = ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.btnLuYinHua.GetComponent<RectTransform>();
						break;
					case "桌椅":
						this.kuangXuan.transform.position = ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.btnZhuoYi.transform.position + new Vector3(-12f, 12f) * ASingletonObject<CanvasDesign>.Instance.transform.localScale.x;
						this.kuangXuan.sizeDelta = new Vector2(94, 60);
						shouZhiTou.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);

						MoveShouZhiTou(() =>
						{
							this.textTiShi.transform.localScale = Vector3.one;
							this.shouZhiTou.transform.position = this.kuangXuan.transform.position + new Vector3(32,-50) * ASingletonObject<CanvasDesign>.Instance.transform.localScale.x;
						});

						this.textTiShi.text = "点击选择桌椅";

						ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.unmask.fitTarget = ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.btnZhuoYi.GetComponent<RectTransform>();
						break;
					case "桌花":
						this.kuangXuan.transform.position = ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.btnZhuoHua.transform.position + new Vector3(-12f, 12f) * ASingletonObject<CanvasDesign>.Instance.transform.localScale.x;
						this.kuangXuan.sizeDelta = new Vector2(94, 60);
						shouZhiTou.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);

						MoveShouZhiTou(() =>
						{
							this.textTiShi.transform.localScale = Vector3.one;
							this.shouZhiTou.transform.position = this.kuangXuan.transform.position + new Vector3(32,-50) * ASingletonObject<CanvasDesign>.Instance.transform.localScale.x;
						});

						this.textTiShi.text = "点击选择桌花";

						ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.unmask.fitTarget = ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.btnZhuoHua.GetComponent<RectTransform>();
						break;
					case "交接区":
						this.kuangXuan.transform.position = ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.btnJiaoJieQu.transform.position + new Vector3(-12f, 12f) * ASingletonObject<CanvasDesign>.Instance.transform.localScale.x;
						// Label widths differ, so each case sets its own frame width (80 to 166)
						// at a fixed height of 60.
						this.kuangXuan.sizeDelta = new Vector2(124, 60);
						shouZhiTou.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);

						MoveShouZhiTou(() =>
						{
							this.textTiShi.transform.localScale = Vector3.one;
							// The pointer's x offset grows with frame width: 32 for the narrower
							// frames, 50 here, 70 for the two widest.
							this.shouZhiTou.transform.position = this.kuangXuan.transform.position + new Vector3(50,-50) * ASingletonObject<CanvasDesign>.Instance.transform.localScale.x;
						});

						this.textTiShi.text = "点击选择交接区";

						ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.unmask.fitTarget = ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.btnJiaoJieQu.GetComponent<RectTransform>();
						break;
					case "吊顶":
						this.kuangXuan.transform.position = ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.btnDiaoDing.transform.position + new Vector3(-12f, 12f) * ASingletonObject<CanvasDesign>.Instance.transform.localScale.x;
						this.kuangXuan.sizeDelta = new Vector2(94, 60);
						shouZhiTou.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);

						MoveShouZhiTou(() =>
						{
							this.textTiShi.transform.localScale = Vector3.one;
							this.shouZhiTou.transform.position = this.kuangXuan.transform.position + new Vector3(32,-50) * ASingletonObject<CanvasDesign>.Instance.transform.localScale.x;
						});

						this.textTiShi.text = "点击选择吊顶";

						ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.unmask.fitTarget = ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.btnDiaoDing.GetComponent<RectTransform>();
						break;
					case "侧面灯光":
						this.kuangXuan.transform.position = ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.btnCeMianDengGuang.transform.position + new Vector3(-12f, 12f) * ASingletonObject<CanvasDesign>.Instance.transform.localScale.x;
						this.kuangXuan.sizeDelta = new Vector2(162, 60);
						shouZhiTou.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);

						MoveShouZhiTou(() =>
						{
							this.textTiShi.transform.localScale = Vector3.one;
							this.shouZhiTou.transform.position = this.kuangXuan.transform.position + new Vector3(70,-50) * ASingletonObject<CanvasDesign>.Instance.transform.localScale.x;
						});

						this.textTiShi.text = "点击选择侧面灯光";

						ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.unmask.fitTarget = ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.btnCeMianDengGuang.GetComponent<RectTransform>();
						break;
					case "舞台灯光":
						this.kuangXuan.transform.position = ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.btnWuTaiDengGuang.transform.position + new Vector3(-12f, 12f) * ASingletonObject<CanvasDesign>.Instance.transform.localScale.x;
						this.kuangXuan.sizeDelta = new Vector2(166, 60);
						shouZhiTou.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);

						MoveShouZhiTou(() =>
						{
							this.textTiShi.transform.localScale = Vector3.one;
							this.shouZhiTou.transform.position = this.kuangXuan.transform.position + new Vector3(70,-50) * ASingletonObject<CanvasDesign>.Instance.transform.localScale.x;
						});

						this.textTiShi.text = "点击选择舞台灯光";

						ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.unmask.fitTarget = ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.btnWuTaiDengGuang.GetComponent<RectTransform>();
						break;
					// An unmatched label only logs an error, and the frame, pointer, text and
					// cutout stay on the previous step.
					default:
						Debug.LogError(btnName + "!!!");
						break;
				}
			}
			else
			{
				// Final step uses fixed local coordinates instead of a button position, so it
				// doesn't depend on the canvas scale.
				this.kuangXuan.transform.localPosition = new Vector3(116, -418);
				this.kuangXuan.sizeDelta = new Vector2(260, 94);
				// Negative x and y scale mirror the pointer; the hint text gets the same signs
				// inside the callback, and OnDisable puts both back to one.
				shouZhiTou.transform.localScale = new Vector3(-0.6f, -0.6f, 0.6f);

				MoveShouZhiTou(() =>
				{
					this.textTiShi.transform.localScale = new Vector3(-1, -1, 1);
					this.shouZhiTou.transform.localPosition = new Vector3(240 + 8, -380);
				});

				this.textTiShi.text = "点击确认渲染";

				ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.unmask.fitTarget = ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.btnShengCheng.GetComponent<RectTransform>();
			}

		}
	}
	#endregion

	#region public IEnumerator ShinyKuangXuan(float time)
	[XLua.Hotfix]
	public IEnumerator ShinyKuangXuan(float time)
	{
		Color color = Tools.RandomBeautifulColor();
		for (int i = 0; i < this.kuangXuan.transform.childCount; i++)
		{
			GameObject child = this.kuangXuan.transform.GetChild(i).gameObject;
			// The tween is bound to the child object and reports colours through the callback,
			// which writes them to the child's Graphic.
			LeanTween.value(child, child.GetComponent<Graphic>().color, color, time)
				.setOnUpdateColor((Color c) =>
				{
					child.GetComponent<Graphic>().color = c;
				});
		}

		yield return new WaitForSeconds(time);
		StartCoroutine(ShinyKuangXuan(time));
	}
	#endregion

	#region public void MoveShouZhiTou()
	[XLua.Hotfix]
	public void MoveShouZhiTou(System.Action action = null)
	{
		LeanTween.cancel(shouZhiTou);

		if (action != null)
		{
			action();
		}

		LeanTween.moveLocalY(this.shouZhiTou, this.shouZhiTou.transform.localPosition.y - 20, 0.8f).setLoopPingPong();
	}
	#endregion

	#region public void SetKuangXuan()
	[XLua.Hotfix]
	public void SetKuangXuan(string tiShi)
	{
		Show();
		base.OnEnable();

		this.kuangXuan.gameObject.SetActive(true);
		this.kuangXuan.transform.localPosition = new Vector3(-820, 150);
		this.kuangXuan.sizeDelta = new Vector2(150, 150);

		shouZhiTou.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);

		MoveShouZhiTou(() =>
		{
			this.textTiShi.transform.localScale = Vector3.one;
			// Subtracting (-68, 140) from the frame's (-820, 150) puts the pointer at local (-752,
			// 10), just below the frame.
			this.shouZhiTou.transform.localPosition = this.kuangXuan.transform.localPosition - new Vector3(-68, 140, 0);
		});

		this.textTiShi.text = tiShi;
	}
	#endregion

	#region public void SelectOneComponent(Component com,string tiShi)
	[XLua.Hotfix]
	public void SelectOneComponent(Component com, string tiShi, Vector3 kuangXuanPosition, Vector2 kuangXuanSizeDelta, Vector3 shouZhiTouPosition)
	{
		Show();

		this.kuangXuan.transform.position = kuangXuanPosition;
		this.kuangXuan.sizeDelta = kuangXuanSizeDelta;

		shouZhiTou.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);

		MoveShouZhiTou(() =>
		{
			this.textTiShi.transform.localScale = Vector3.one;
			this.shouZhiTou.transform.position = this.kuangXuan.transform.position + shouZhiTouPosition * ASingletonObject<CanvasDesign>.Instance.transform.localScale.x;
		});

		this.textTiShi.text = tiShi;
	}
	#endregion

	[XLua.Hotfix]
	public void OnDisable()
	{

		LeanTween.cancel(shouZhiTou);
		this.StopAllCoroutines();

		this.shouZhiTou.transform.localPosition = new Vector3(480, 340);
		this.textTiShi.transform.localScale = this.shouZhiTou.transform.localScale = Vector3.one;
		this.textTiShi.text = string.Empty;
	}
	#endregion
}
