/*
 * Handles a password-reset form: a phone number, an SMS code and a new password entered twice. The
 * code button checks the number, starts a 60-second countdown on the button and requests a code; a
 * failed request stops the countdown and restores the button. Confirming, by button or Enter key,
 * validates the fields in IsCanJiXu and then sends all four trimmed values. The reply is shown as
 * a notice and the panel hides, which reopens the login panel and clears the fields.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using RenderHeads.Media.AVProVideo;

public class PanelZhaoHui : APanelUniversal
{
    public InputField inputMobile;
    public Button btnSendCode;
    public InputField inputCode;
    public InputField inputPwd;
    public InputField inputPwdAgain;
    public Button btnOk;

    public override void Start()
    {
        base.Start();

        btnOk.onClick.AddListener(this.OnYes);
        btnSendCode.onClick.AddListener(this.GetCode);
    }

    public virtual void GetCode()
    {
        GetCode(false);

    }

    void Update()
    {
        // Tab cycles focus through mobile, code, password and repeat password, then back to
        // mobile; with no field focused it starts at mobile.
        if (SimpleInput.GetKeyDown(KeyCode.Tab))
        {
            if (inputPwdAgain.isFocused)
            {
                inputMobile.Select();
            }
            else if (inputMobile.isFocused)
            {
                inputCode.Select();
            }
            else if (inputCode.isFocused)
            {
                inputPwd.Select();
            }
            else if (inputPwd.isFocused)
            {
                inputPwdAgain.Select();
            }
            else
            {
                inputMobile.Select();
            }
        }



        // Either Enter key submits and runs the same validation as the confirm button.
        if (SimpleInput.GetKeyDown(KeyCode.KeypadEnter) || SimpleInput.GetKeyDown(KeyCode.Return))
        {
            this.OnYes();
        }



    }

    public virtual void OnYes()
    {
        if (IsCanJiXu())
        {
            StartCoroutine(ASingletonObject<NetProbably>.Instance.FindPwd(inputMobile.text.Trim(), inputPwd.text.Trim(), inputPwdAgain.text.Trim(), inputCode.text.Trim(), s => {

                ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi(s);
                this.Hide();
            }));
        }


    }

    public bool IsCanJiXu()
    {
        // Checks run in order and stop at the first failure, so only one notice is shown; the code
        // must parse as an int, so "12a4" fails while "1234" passes.
        int ayzm = 0;

        if (string.IsNullOrEmpty(inputMobile.text))
        {
            ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("必须填写手机号!");
            return false;

        }

    
        else if (string.IsNullOrEmpty(inputCode.text))
        {
            ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("请输入验证码!");
            return false;

        }
        else if (!int.TryParse(inputCode.text, out ayzm))
        {
            ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("验证码输入不正确!");
            return false;

        }
        else if (inputPwd.text != inputPwdAgain.text)
        {
            ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("两次填写的密码不一致!");
            return false;

        }

        return true;
    }

    public virtual void ClearValue()
    {

        this.inputPwdAgain.text = this.inputPwd.text = this.inputCode.text = this.inputMobile.text = string.Empty;

    }

    public void GetCode(bool isregister)
    {
        if (string.IsNullOrEmpty(inputMobile.text.Trim()))
        {
            ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("必须填写手机号!");
            return;
        }

        // Started by name so that the callback below can stop it by name.
        StartCoroutine("DaoJiShi");
        StartCoroutine(ASingletonObject<NetProbably>.Instance.GetCode(inputMobile.text.Trim(), isregister, b => {

            if (!b)
            {
                StopCoroutine("DaoJiShi");
                btnSendCode.GetComponentInChildren<Text>().text = "发送验证码";
                btnSendCode.interactable = true;
            }
        }));

    }

    public IEnumerator DaoJiShi()
    {
        btnSendCode.interactable = false;

        Text t = btnSendCode.GetComponentInChildren<Text>();
        string oldcontent = t.text;
        int s = 60;

        // The loop runs with s from 60 down to 0, so 61 values are shown over about 61 seconds
        // before the old label returns.
        while (s >= 0)
        {
            t.text = s.ToString();
            yield return new WaitForSeconds(1);
            s--;
        }

        t.text = oldcontent;
        btnSendCode.interactable = true;


    }

    public override void Hide()
    {
        base.Hide();
        ASingletonObject<CanvasStart>.Instance.panelLogin.Show();
        ClearValue();

    }

    public void OnDisable()
    {

        // Stopping all coroutines ends any running countdown, so the button label and state are
        // reset here rather than at the end of the coroutine.
        StopAllCoroutines();
        btnSendCode.GetComponentInChildren<Text>().text = "发送验证码";
        btnSendCode.interactable = true;


    }
}
