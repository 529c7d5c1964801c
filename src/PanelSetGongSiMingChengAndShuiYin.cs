/*
 * Edits the company name that is shown as watermark text, together with the watermark font and
 * background transparency. OnEnable applies the current font from ShuiYinStyleManager to the input
 * and preview texts, loads the saved transparency into the slider and fills the font dropdown. It
 * also copies the company name from the main title into the input. Confirming validates the
 * trimmed name and saves the style; a changed name is first sent to the server through a
 * coroutine. OnDisable clears the dropdown options and listeners so that the next OnEnable can
 * rebuild them from empty.
 */
using System.Collections.Generic;
using UnityEngine.UI;

public class PanelSetGongSiMingChengAndShuiYin : APanelUniversal
{
    public Text textShuiYin;
    public InputField inputShuiYin;

    public Dropdown dropFonts;
    // 背景
    public Image imgShuiYinBg;
    public Slider sliderShuiYinBeiJingA;
    public Text sliderShuiYinBeiJingAValue;

    public Button btnOk;
    // 取消
    public Button btnQuXiao;
    public override void OnEnable()
    {
        base.OnEnable();

        // The font is applied before OnShowZiTi runs, because that method finds the selected
        // dropdown index by comparing against the input's current font.
        ASingletonObject<ShuiYinStyleManager>.Instance.SetNowFont(new Text[] { inputShuiYin.textComponent, textShuiYin });
        
        sliderShuiYinBeiJingA.value = (float)ASingletonObject<ShuiYinStyleManager>.Instance.shuiYinStyle.bgTouMingDu;
        // This explicit call is needed because on the first enable Start has not yet attached the
        // slider listener, and assigning an unchanged value fires no event anyway.
        SetBgTouMingDu((float)ASingletonObject<ShuiYinStyleManager>.Instance.shuiYinStyle.bgTouMingDu);
        OnShowZiTi();

        // The input is seeded from the main title text, and OnClickBtnOk compares against that
        // same text to detect an unchanged name.
        string tn = ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelMainTitle.textGongSiXinXi.text;
        inputShuiYin.text = tn;
        textShuiYin.text = tn;
    }

    public override void Start()
    {
        base.Start();
        inputShuiYin.onValueChanged.AddListener(OnValueChangedInputShuiYin);

        sliderShuiYinBeiJingA.onValueChanged.AddListener(SetBgTouMingDu);

        btnOk.onClick.AddListener(OnClickBtnOk);

        btnQuXiao.onClick.AddListener(Hide);
    }

    public void OnClickBtnOk()
    {
        // The checks run in order: empty, shorter than three characters, unchanged, then server
        // update. For example, "  ab " trims to "ab", which has length 2 and gets the
        // three-character prompt.
        string s = inputShuiYin.text.Trim();
        if (string.IsNullOrEmpty(s))
        {
            ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("公司名称不能为空！");
        }
        else if (s.Length < 3)
        {
            ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("请最少输入三个字！");
        }
        else if (s == ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelMainTitle.textGongSiXinXi.text)
        {
            SaveShuiYinStyle();
            ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("修改成功！");
            Hide();
        }
        else
            StartCoroutine(ASingletonObject<NetProbably>.Instance.XiuGaiGeRenXinXi(ASingletonObject<UserInfo>.Instance.accessToken, ASingletonObject<UserInfo>.Instance.userId, null, null, s, null, (v) => {
                ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi(v);
                Text t = ASingletonObject<CanvasSpaceOverlay>.Instance.panelSettingGeRenZhongXin.panelGeRenZhongXin.textGongSiMingCheng;
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelMainTitle.textGongSiXinXi.text = s;
                t.text = s;
                SaveShuiYinStyle();
                Hide();
            }));
    }

    public void OnValueChangedInputShuiYin(string s)
    {
        string s1 = s.Trim();
        // Over 15 characters, the input is truncated to the first 15 only when the prompt's
        // callback runs. That assignment fires this handler again with length 15, which then
        // updates the preview.
        if (s1.Length > 15)
        {
            ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("输入内容超出字数限制！", null, null, () =>
            {
                inputShuiYin.text = s1.Substring(0, 15);
            });
        }
        else
            textShuiYin.text = s1;
    }

    /// <summary>
    /// 设置背景透明度
    /// </summary>
    public void SetBgTouMingDu(float f)
    {
        // The percentage is truncated, not rounded: 0.456 shows as "45%".
        sliderShuiYinBeiJingAValue.text = string.Format("{0}%", (int)(f * 100));

        ASingletonObject<ShuiYinStyleManager>.Instance.SetImgTouMingDu(f, imgShuiYinBg);
    }

    /// <summary>
    /// 显示字体列表
    /// </summary>
    public void OnShowZiTi()
    {
        List<string> m = new List<string>();
        // If no font matches, j stays 0, so the first font is selected.
        int j = 0;
        for (int i = 0; i < ASingletonObject<ShuiYinStyleManager>.Instance.fonts.Count; i++)
        {
            OneFont font = ASingletonObject<ShuiYinStyleManager>.Instance.fonts[i];
            if (font.font == inputShuiYin.textComponent.font)
            {
                j = i;
            }
            m.Add(ASingletonObject<ShuiYinStyleManager>.Instance.fonts[i].name);
        }

        // AddOptions appends, so this relies on OnDisable having cleared the previous options.
        dropFonts.AddOptions(m);
        // The value is assigned before the listener below is added, so preselecting does not call
        // SetFont through it.
        dropFonts.value = j;
        // A new listener is added on every enable; OnDisable removes it.
        dropFonts.onValueChanged.AddListener(i => 
        {
            ASingletonObject<ShuiYinStyleManager>.Instance.SetFont(i, new Text[] { inputShuiYin.textComponent, textShuiYin });
        });
    }

    /// <summary>
    /// 保存字体和背景透明度
    /// </summary>
    public void SaveShuiYinStyle()
    {
        // The font is stored by the display name of the selected option, not by index.
        ASingletonObject<ShuiYinStyleManager>.Instance.shuiYinStyle.font = dropFonts.options[dropFonts.value].text;
        ASingletonObject<ShuiYinStyleManager>.Instance.shuiYinStyle.bgTouMingDu = sliderShuiYinBeiJingA.value;
        ASingletonObject<ShuiYinStyleManager>.Instance.Save();
    }

    public void OnDisable()
    {
        // Both are cleared because OnShowZiTi appends options and adds a listener on every enable.
        dropFonts.ClearOptions();
        dropFonts.onValueChanged.RemoveAllListeners();
    }
}
