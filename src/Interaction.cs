/*
 * Bridges Unity to the current Android activity: Awake fetches the activity once through
 * UnityPlayer and stores it in Ajo, and most methods forward their arguments to a Java method on
 * it. Every call that goes through Ajo first checks it for null, so when it is null they do
 * nothing or return an empty string or false. Payment, install, share, market and app-launch
 * requests go out this way, while the CallBack methods only log the string passed to them.
 */
using UnityEngine;

//******************* 文件名：Interaction.cs *******************//
//******************* 最后更新：2019.7.17 *******************//
//******************* 备  注：安卓和unity交互 *******************//

/// <summary>
/// 安卓和unity交互
/// </summary>
public class Interaction : ASingletonObject<Interaction>
{
    /// <summary>
    /// 用于和安卓交互
    /// </summary>
    [HideInInspector]
    public AndroidJavaObject Ajo;

    public void Awake()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // Ajo holds the running activity; every later Java call depends on it being set here.
        Ajo = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    /// <summary>
    /// 用于弹出提示
    /// </summary>
    /// <param name="msg"></param>
    public void TiShi(string msg)
    {
        // Like the other forwarding methods, a null Ajo turns this into a silent no-op.
        if (Ajo != null)
            Ajo.Call("TiShi", msg);
    }

    /// <summary>
    /// 选择提示
    /// </summary>
    /// <param name="title"></param>
    /// <param name="msg"></param>
    /// <param name="yes"></param>
    /// <param name="yess"></param>
    /// <param name="yess1"></param>
    /// <param name="yess2"></param>
    /// <param name="no"></param>
    /// <param name="nos"></param>
    /// <param name="nos1"></param>
    /// <param name="nos2"></param>
    /// <param name="san"></param>
    /// <param name="sans"></param>
    /// <param name="sans1"></param>
    /// <param name="sans2"></param>
    public void Select(string title, string msg, string yes, string yess, string yess1, string yess2, string no, string nos, string nos1, string nos2, string san, string sans, string sans1, string sans2)
    {
        if (Ajo != null)
            Ajo.Call("Select", title, msg, yes, yess, yess1, yess2, no, nos, nos1, nos2, san, sans, sans1, sans2);
    }

    public void SelectList(string title, string[] strs, string s, string s1)
    {
        if (Ajo != null)
            Ajo.Call("SelectList", title, strs, s, s1);
    }

    /// <summary>
    /// 调用支付宝支付
    /// </summary>
    public void AliPay(string orderInfo)
    {
        if (Ajo != null)
        {
            // The order string is logged in full before the payment starts.
            Debug.Log(orderInfo);

            AndroidJavaRunnable run = new AndroidJavaRunnable(() =>
            {
                // PayTask is built around the activity and its pay call runs inside the runnable
                // on a new Java thread, so the result is only logged and never returned to the
                // caller.
                AndroidJavaObject jo = new AndroidJavaObject("com.alipay.sdk.app.PayTask", Ajo);
                string result = jo.Call<string>("pay", orderInfo, true);

                Debug.Log(result);
            });

            AndroidJavaObject ajo = new AndroidJavaObject("java.lang.Thread", run);
            ajo.Call("start");
        }
    }

    /// <summary>
    /// 微信支付
    /// </summary>
    /// <param name="prepayId"></param>
    /// <param name="nonceStr"></param>
    /// <param name="timeStamp"></param>
    /// <param name="sign"></param>
    public void WechatPay(string prepayId, string nonceStr, string timeStamp, string sign)
    {
        if (Ajo != null)
        {
            Ajo.Call("WechatPay", prepayId, nonceStr, timeStamp, sign);
        }
    }

    /// <summary>
    /// 微信支付回调
    /// </summary>
    /// <param name="code"></param>
    public void OnWechatPayCallBack(string code)
    {
        // Codes arrive as strings: "0" is success, "-1" is an error and "-2" is a cancel by the
        // user; any other value is logged as an error with the code appended.
        switch (code)
        {
            case "0":
                {
                    //支付成功
                    Debug.Log("支付成功");
                }
                break;
            case "-1":
                Debug.Log("支付错误，可能的原因：签名错误、未注册APPID、项目设置APPID不正确、注册的APPID与设置的不匹配、其他异常等");
                break;
            case "-2":
                Debug.Log("用户取消");
                break;

            default:
                Debug.LogError("OnWechatPayCallBack" + code);
                break;
        }
    }

    /// <summary>
    /// 获取手机设备信息
    /// </summary>
    /// <returns></returns>
    public string GetDeviceModel()
    {
        if (Ajo != null)
        {
            // Returns whatever string the Java side gives; IsXiaoMiDevice expects it to be JSON.
            return Ajo.Call<string>("GetDeviceModel");
        }

        // An empty result makes IsXiaoMiDevice return false without asking IsMIUI.
        return string.Empty;
    }

    /// <summary>
    /// 是否小米配置
    /// </summary>
    /// <returns></returns>
    public bool IsMIUI()
    {
        if (Ajo != null)
        {
            return Ajo.Call<bool>("isMiui");
        }
        return false;
    }

    /// <summary>
    /// 是否小米设备
    /// </summary>
    /// <returns></returns>
    public bool IsXiaoMiDevice()
    {
        var s = GetDeviceModel();
        if (!string.IsNullOrEmpty(s))
        {
            // The model string is parsed as JSON, and because || stops early, IsMIUI is asked only
            // when the manufacturer value lacks the checked name.
            var jd = LitJson.JsonMapper.ToObject(s);
            return jd["硬件制造商"].ToString().Contains("Xiaomi") || IsMIUI();
        }

        return false;
    }
    public bool InstallApp(string apkPath)
    {
        if (Ajo != null)
        {
            try
            {
                // The application context supplies both the package name and the context argument
                // for getUriForFile.
                AndroidJavaObject contextObject = Ajo.Call<AndroidJavaObject>("getApplicationContext");
                string packageName = contextObject.Call<string>("getPackageName");
                // The authority is the package name plus .fileprovider, which must match the
                // FileProvider declared for the app or getUriForFile fails.
                string authority = packageName + ".fileprovider";

                AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
                string action = intentClass.GetStatic<string>("ACTION_VIEW");

                AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent", action);

                int flagActivityNewTask = intentClass.GetStatic<int>("FLAG_ACTIVITY_NEW_TASK");
                int flagGrantReadUriPermission = intentClass.GetStatic<int>("FLAG_GRANT_READ_URI_PERMISSION");

                AndroidJavaObject fileObject = new AndroidJavaObject("java.io.File", apkPath);

                AndroidJavaClass fileProviderClass = new AndroidJavaClass("android.support.v4.content.FileProvider");
                // A content URI from FileProvider is handed to the installer, and
                // FLAG_GRANT_READ_URI_PERMISSION lets the receiving app read it.
                AndroidJavaObject uriObject = fileProviderClass.CallStatic<AndroidJavaObject>("getUriForFile", contextObject, authority, fileObject);
                intentObject.Call<AndroidJavaObject>("setDataAndType", uriObject, "application/vnd.android.package-archive");
                intentObject.Call<AndroidJavaObject>("addFlags", flagActivityNewTask);
                intentObject.Call<AndroidJavaObject>("addFlags", flagGrantReadUriPermission);

                Ajo.Call("startActivity", intentObject);
                return true;
            }
            catch (System.Exception e)
            {
                // Any Java or bridge failure while building or starting the intent lands here and
                // yields false instead of throwing.
                Debug.LogError("Error: " + e.Message);
                return false;
            }
        }
        // Also false when Ajo is null, so true only means the install activity was started.
        return false;
    }

    /// <summary>
    /// 多分享
    /// </summary>
    /// <param name="stringList"></param>
    /// <param name="mType"></param>
    public void ShareImages(string[] stringList, string mType)
    {
        if (Ajo != null)
        {
            Ajo.Call("ShareImages", stringList, mType);
        }
    }

    /// <summary>
    /// 设置分享为自定义类型
    /// </summary>
    public void SetFenXiangZiDingYi()
    {
        // Works through a static flag of the NativeShare class and does not need Ajo, so it has no
        // null check.
        using (AndroidJavaClass currentClass = new AndroidJavaClass("com.yasirkula.unity.NativeShare"))
        {
            currentClass.SetStatic<bool>("alwaysUseCustomShareDialog", true);
        }
    }

    /// <summary>
    /// 启动应用
    /// </summary>
    /// <param name="packageName"></param>
    public void OpenApp(string packageName)
    {
        if (Ajo != null)
        {
            var jd = Ajo.Call<AndroidJavaObject>("getPackageManager").Call<AndroidJavaObject>("getLaunchIntentForPackage", packageName);
            // getLaunchIntentForPackage gives null when the package has no launchable activity, in
            // which case nothing happens.
            if (jd != null)
                Ajo.Call("startActivity", jd);
        }
    }

    /// <summary>
    /// 打开应用市场
    /// </summary>
    public void OpenMarket(string packageName = "com.zaltador.zhanshi")
    {
        if (Ajo != null)
        {
            Ajo.Call("OpenMarket", packageName);
        }
    }

    /// <summary>
    /// 开关闪光灯
    /// </summary>
    public void ChangeFlashLight(bool isOpen)
    {
        if (Ajo != null)
        {
            Ajo.Call("changeFlashLight", isOpen);
        }
    }

    /// <summary>
    /// 测试启动微信小程序
    /// </summary>
    public void OpenWechatXiaoChengXu(string id, string path)
    {
        if (Ajo != null)
        {
            Ajo.Call("OpenWechatXiaoChengXu", id, path);
        }
    }

    /// <summary>
    /// 启动小程序回调
    /// </summary>
    /// <param name="v"></param>
    public void OnWechatOpenXiaoChengXuCallBack(string v)
    {
        Debug.Log(v);
    }

    /// <summary>
    /// 调用安卓弹出框回调
    /// </summary>
    /// <param name="v"></param>
    public void AlertCallBack(string v)
    {
        Debug.Log(v);
    }

    /// <summary>
    /// 打开微信
    /// </summary>
    public void OpenWechat()
    {
        // Opens the scheme through Application.OpenURL rather than Ajo, so it runs without the
        // activity check.
        Application.OpenURL("weixin://");
    }
}
