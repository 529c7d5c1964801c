/*
 * A registration form built on PanelZhaoHui's fields that adds user-name and invite-code inputs.
 * Update cycles focus through the inputs on Tab and submits on Enter. OnYes first applies the
 * inherited checks, then requires a user name with at least three characters above code 127 before
 * sending the registration. On success it either shows the server message or runs the invite-code
 * lookup, prefills the login form and hides.
 */
using UnityEngine;
using UnityEngine.UI;
public class PanelZhuCe : PanelZhaoHui
{
    public InputField inputUserName;
    public InputField inputYaoQingMa;
    public override void GetCode()
    {
        GetCode(true);
    }

    private void Update()
    {
        if (SimpleInput.GetKeyDown(KeyCode.Tab))
        {
            // Tab order is mobile, code, user name, password, repeat password, then back to
            // mobile; when no field has focus, focus goes to mobile.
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
                inputUserName.Select();
            }
            else if (inputUserName.isFocused)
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
        if (SimpleInput.GetKeyDown(KeyCode.KeypadEnter) || SimpleInput.GetKeyDown(KeyCode.Return))
        {
            // Enter submits from anywhere while the panel updates, running the same checks as the
            // confirm button.
            OnYes();
        }
    }

    public override void ClearValue()
    {
        base.ClearValue();
        inputUserName.text = string.Empty;
    }

    //是新用户
    public override void OnYes()
    {
        if (IsCanJiXu())
        {
            string nameUser = inputUserName.text.Trim();
            if (string.IsNullOrEmpty(nameUser))
            {
                ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("请填写用户名！", null, null, null, true);
                return;
            }
            int numChinese = 0;
            for (int i = 0; i < nameUser.Length; i++)
            {
                // Every character above code 127 counts, not only Chinese ones. For example,
                // "ab张三李" counts 3 and passes, while "ab张三" counts 2 and is rejected.
                if (nameUser[i] > 127)
                {
                    numChinese++;
                }
            }
            if (numChinese < 3)
            {
                ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("公司名称最少包含三个中文字符！", null, null, null, true);
                return;
            }
            string yaoQingMa = inputYaoQingMa.text.Trim();
            StartCoroutine(ASingletonObject<NetProbably>.Instance.UserRegiste(
                ASingletonObject<UserInfo>.Instance.channel,
                inputMobile.text.Trim(),
                inputUserName.text.Trim(),
                inputPwd.text.Trim(),
                inputPwdAgain.text.Trim(),
                inputCode.text.Trim(),
                yaoQingMa,
                (string msg, int user_id) =>
                {
                    // The server message is shown only when no invite code was given.
                    if (string.IsNullOrEmpty(yaoQingMa))
                    {
                        ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi(msg, null, null, null, true);
                    }
                    else
                    {
                        // Started on CanvasStart's singleton, this lookup is not tied to this
                        // panel, which hides right after.
                        ASingletonObject<CanvasStart>.Instance.StartCoroutine(ASingletonObject<NetProbably>.Instance.YaoQingMaHuanQuDaoMa(yaoQingMa, ASingletonObject<CanvasShow>.Instance.OnShenHe));
                    }
                    // The login form is prefilled with the same trimmed mobile and password that
                    // were just registered.
                    ASingletonObject<CanvasStart>.Instance.panelLogin.inputZhangHao.text = inputMobile.text.Trim();
                    ASingletonObject<CanvasStart>.Instance.panelLogin.inputPwd.text = inputPwd.text.Trim();
                    Hide();
                }));
        }
    }
}
