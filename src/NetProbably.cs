/*
 * Wraps each backend HTTP endpoint in a Unity coroutine that builds a request, waits for it,
 * parses the JSON reply with LitJson and hands the result to a caller-supplied callback. Most
 * methods add the same fields to both the query string and a WWWForm and send through CreatWWW;
 * the rest send only the form body via UnityWebRequest.Post. Success is judged either by
 * ConnValidate.IsValidate or by isNetworkError plus an HTTP 200 status, often followed by a check
 * that the body's "code" field equals "200". What a callback receives on failure differs per
 * method: default, null, 0, an error string, or no call at all. Apart from the constant fromwhere
 * the class keeps no state, so calls are independent; the two UploadFile overloads are the only
 * synchronous members and upload files through the Qiniu SDK.
 */
using System;
using System.Net.Sockets;
using ICSharpCode.SharpZipLib.Zip;
using System.Collections.Generic;
using System.Collections;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using LitJson;
using Qiniu.IO;
using Qiniu.Http;
using Qiniu.IO.Model;
using Qiniu.Util;
using ZaltaDor.DataFile;
using ZaltaDor.NetFrame;

/// <summary>
/// 网络
/// </summary>
public partial class NetProbably : ASingletonObject<NetProbably>
{
    /// <summary>
    /// Sent as the "fromwhere" form field by UserLogin; no other method here reads it.
    /// </summary>
    public const string fromwhere = "1";

    /// <summary>
    /// 发起请求：POST 带表单，GET 只带地址
    /// </summary>
    public WWW CreatWWW(string url, string method, WWWForm form, Dictionary<string, string> headers)
    {
        // The string comparison is exact, so only Method.POST.ToString() gives a POST; any other
        // value, including the null that GetXiaoXiLieBiao and YouHuiQuanList pass, gives a bare
        // GET that ignores form and headers. A POST reads form.data, so it needs a non-null form,
        // and when headers is null it falls back to the form's own headers. Example: CreatWWW(u,
        // null, f, null) issues GET u and never touches f.
        return method == Method.POST.ToString() ? new WWW(url, form.data, headers ?? form.headers) : new WWW(url);
    }


    /// <summary>
    /// 获取验证码        isRegister=是否是账号未注册或者找回密码时触发
    /// </summary>
	public IEnumerator GetCode(string mobile,bool isRegister,Action<bool> action)
    {
        // The endpoint is fixed. mobile goes into the query string and into the form body, and the
        // password_key value chosen below is added to both places in the same way.
        string url = "http://test.backend.example/api/verification/send";
        Dictionary<string, string> dic_headers = null;
        WWWForm form_post = null;
        string method = Method.POST.ToString();
        form_post = new WWWForm();
        url += "?mobile=" + mobile;
        form_post.AddField("mobile", mobile);

        // true sends password_key "regist" and false sends "forget". Exactly one of the two values
        // is always sent, so the flag fully decides the server-side purpose of the code.
        if (isRegister)
        {
            url += "&password_key=" + "regist";
            form_post.AddField("password_key", "regist");
        }
        else
        {
            url += "&password_key=" + "forget";
            form_post.AddField("password_key", "forget");
        }

        if (form_post != null)
        {
            // A WWWForm's headers carry its content type. dic_headers is still null at this point,
            // so the ternary takes the form headers as they are; CombineHeaders would merge only
            // if headers had been gathered earlier.
            Dictionary<string, string> headers_formpost = form_post.headers;
            dic_headers = ((dic_headers == null) ? headers_formpost : HttpSuper.CombineHeaders(dic_headers, headers_formpost));
        }

        WWW www = CreatWWW(url, method, form_post, dic_headers);

        // Yielding a WWW suspends the coroutine until the download finishes, so every line below
        // sees the completed response.
        yield return www;

        // The result reflects only what ConnValidate.IsValidate decides about the response. This
        // method reads nothing from the body, so any business code the server returns is not
        // looked at here.
        if (ConnValidate.IsValidate(www))
        {
            action(true);
        }
        else
        {
            action(false);
        }
    }

    /// <summary>
    /// 用户注册
    /// </summary>
	public IEnumerator UserRegiste(string channel,string mobile, string username, string password, string password_confirm, string _code, string cdKey, Action<string, int> action)
    {
        // Registration request. mobile, password and password_confirm are always sent. username,
        // _code and cdKey are skipped when equal to "", and channel depends on cdKey as described
        // below.
        string url = "http://test.backend.example/api/user/register";
        Dictionary<string, string> dic_headers = null;
        WWWForm form_post = null;
        string method = Method.POST.ToString();
        form_post = new WWWForm();

        url += "?mobile=" + mobile;

        // Only the exact empty string omits the field. Any other value, including whitespace, is
        // sent both in the URL and in the form.
        if (username != "")
        {
            url += "&username=" + username;
            form_post.AddField("username", username);
        }

        url += "&password=" + password + "&password_confirm=" + password_confirm;

        form_post.AddField("mobile", mobile);
        form_post.AddField("password", password);
        form_post.AddField("password_confirm", password_confirm);

        if (_code != "")
        {
            url += "&_code=" + _code;
            form_post.AddField("_code", _code);
        }

        // channel is nested under cdKey: it is sent only when both are non-empty. Example: cdKey
        // "", channel "x" sends neither field; cdKey "k", channel "" sends only cdKey.
        if (cdKey != "")
        {
            url += "&cdKey=" + cdKey;
            form_post.AddField("cdKey", cdKey);

            if(channel!="")
            {
                url += "&channel=" + channel;
                form_post.AddField("channel", channel);
            }
        }

        if (form_post != null)
        {
            Dictionary<string, string> headers_formpost = form_post.headers;
            dic_headers = ((dic_headers == null) ? headers_formpost : HttpSuper.CombineHeaders(dic_headers, headers_formpost));
        }

        WWW www = CreatWWW(url, method, form_post, dic_headers);
        yield return www;

        Debug.Log(www.text);

        string error = www.error;
        if (ConnValidate.IsValidate(www))
        {
            // On success the body is parsed and its "msg" field is passed on as text. The server's
            // "code" is not examined, so a refused registration still arrives with status 0 and
            // carries the server's message.
            action(JsonMapper.ToObject(www.text)["msg"].ToString(), 0);
        }
        else
        {
            action(error, 1);
        }
    }

    #region Login

    /// <summary>
    /// 用户登陆
    /// </summary>
	public IEnumerator UserLogin(string mobile, string password, Action<string> action, Action<OnGetQuDaoErWeiMaDataBack> actionYaoQing = null)
    {
        // Login request. Besides mobile and password, the form alone carries the app's
        // Application.version, the fromwhere constant and a fixed device value "pc"; these three
        // fields are not appended to the query string.
        string url = "http://test.backend.example/api/user/login";
        Dictionary<string, string> dic_headers = null;
        WWWForm form_post = null;
        string method = Method.POST.ToString();

        form_post = new WWWForm();
        url += "?mobile=" + mobile;
        form_post.AddField("mobile", mobile);

        url += "&password=" + password;
        form_post.AddField("password", password);
        
        form_post.AddField("version", Application.version);
        form_post.AddField("fromwhere", fromwhere);
        form_post.AddField("device", "pc");

        if (form_post != null)
        {
            Dictionary<string, string> headers_formpost = form_post.headers;
            dic_headers = ((dic_headers == null) ? headers_formpost : HttpSuper.CombineHeaders(dic_headers, headers_formpost));
        }

        WWW www = CreatWWW(url, method, form_post, dic_headers);
        yield return www;

        Debug.Log(www.text);

        if (ConnValidate.IsValidate(www))
        {
            // The reply's "code" is compared as text. Any value other than "200" hides the wait
            // panel, shows the server's msg as a tip, and ends the coroutine without calling
            // either callback.
            string code = JsonMapper.ToObject(www.text)["code"].ToString();
            if (code != "200")
            {
                CanvasShow.Instance.panelWait.Hide();
                CanvasShow.Instance.panelTiShi.TiShi(JsonMapper.ToObject(www.text)["msg"].ToString());
                yield break;
            }

            // The user id from data.user_id is delivered before the optional invite lookup.
            // Callers therefore get it even if the second request later fails.
            action(JsonMapper.ToObject(www.text)["data"]["user_id"].ToString());

            // The follow-up request runs only when the caller supplied actionYaoQing. Without it,
            // login ends right after action.
            if (actionYaoQing!=null)
            {
                if (code == "200")
                {
                    //判断是否弹窗邀请码
                    var www1 = CreatWWW(VELDELIX_NetURL_USER.V_QuDao_ErWeiMaHuoQu + "?appname=testAPP", method = Method.GET.ToString(), null, dic_headers);

                    Debug.Log(VELDELIX_NetURL_USER.V_QuDao_ErWeiMaHuoQu + "?appname=testAPP");

                    yield return www1;

                    // A valid reply is deserialized whole into OnGetQuDaoErWeiMaDataBack.
                    // Otherwise the callback receives default, which is null for a reference type,
                    // so callers must handle both outcomes.
                    if (ConnValidate.IsValidate(www1))
                    {
                        var _data = JsonMapper.ToObject<OnGetQuDaoErWeiMaDataBack>(www1.text);

                        actionYaoQing(_data);
                    }
                    else
                    {
                        actionYaoQing(default);
                    }
                }
            }

        }
        else
        {
            CanvasShow.Instance.panelWait.Hide();
            NetErrorParse(www.error);
        }
    }

    #endregion

    /// <summary>
    /// 找回密码
    /// </summary>
	public IEnumerator FindPwd(string mobile, string password, string password_confirm, string _code, Action<string> action)
    {
        // Password-reset request. All four fields are always sent with no emptiness checks, so any
        // empty value reaches the server as an empty field.
        string url = "http://test.backend.example/api/user/forget";
        Dictionary<string, string> dic_headers = null;
        WWWForm form_post = null;
        string method = Method.POST.ToString();
        form_post = new WWWForm();

        url += "?mobile=" + mobile;
        form_post.AddField("mobile", mobile);

        url += "&password=" + password;
        form_post.AddField("password", password);

        url += "&password_confirm=" + password_confirm;
        form_post.AddField("password_confirm", password_confirm);

        url += "&_code=" + _code;
        form_post.AddField("_code", _code);

        if (form_post != null)
        {
            Dictionary<string, string> headers_formpost = form_post.headers;
            dic_headers = ((dic_headers == null) ? headers_formpost : HttpSuper.CombineHeaders(dic_headers, headers_formpost));
        }

        WWW www = CreatWWW(url, method, form_post, dic_headers);
        yield return www;

        Debug.Log(www.text);

        if (ConnValidate.IsValidate(www))
        {
            action(JsonMapper.ToObject(www.text)["msg"].ToString());
        }
        else
        {
            action(www.error);
        }
    }

    /// <summary>
    /// 修改密码
    /// </summary>
	public IEnumerator EditePassword(string mobile, string accessToken, string oldPassword, string password, string password_confirm, Action<string> action)
    {
        // Changes the password for an authenticated user: accessToken, mobile, the old password
        // and the new password pair are sent as both query and form fields.
        string url = "http://test.backend.example/api/user/changepwd";
        Dictionary<string, string> dic_headers = null;
        WWWForm form_post = null;
        string method = Method.POST.ToString();
        form_post = new WWWForm();

        url += "?accessToken=" + accessToken;
        form_post.AddField("accessToken", accessToken);

        url += "&mobile=" + mobile;
        form_post.AddField("mobile", mobile);

        url += "&oldpassword=" + oldPassword;
        form_post.AddField("oldpassword", oldPassword);

        url += "&password=" + password;
        form_post.AddField("password", password);

        url += "&password_confirm=" + password_confirm;
        form_post.AddField("password_confirm", password_confirm);

        if (form_post != null)
        {
            Dictionary<string, string> headers_formpost = form_post.headers;
            dic_headers = ((dic_headers == null) ? headers_formpost : HttpSuper.CombineHeaders(dic_headers, headers_formpost));
        }

        WWW www = CreatWWW(url, method, form_post, dic_headers);
        yield return www;

        Debug.Log(www.text);

        if (ConnValidate.IsValidate(www))
        {
            action(JsonMapper.ToObject(www.text)["msg"].ToString());
        }
        else
        {
            action(www.error);
        }
    }


    /// <summary>
    /// 退出登录后知道最新accessTokon
    /// </summary>
	public IEnumerator GetAccessTokenInLoginState(string user_id, string mobile, Action<string> action)
    {
        // Fetches a fresh accessToken for a user id and mobile pair.
        string url = "http://test.backend.example/api/user/authcode";
        Dictionary<string, string> dic_headers = null;
        WWWForm form_post = null;
        string method = Method.POST.ToString();
        form_post = new WWWForm();

        url += "?user_id=" + user_id;
        form_post.AddField("user_id", user_id);

        url += "&mobile=" + mobile;
        form_post.AddField("mobile", mobile);

        if (form_post != null)
        {
            Dictionary<string, string> headers_formpost = form_post.headers;
            dic_headers = ((dic_headers == null) ? headers_formpost : HttpSuper.CombineHeaders(dic_headers, headers_formpost));
        }

        WWW www = CreatWWW(url, method, form_post, dic_headers);
        yield return www;

        Debug.Log(www.text);

        // The callback fires only when the response is valid and its code is "200", and it then
        // receives data.accessToken. Every other outcome ends silently, so callers waiting on this
        // callback get nothing on failure.
        if (ConnValidate.IsValidate(www) && JsonMapper.ToObject(www.text)["code"].ToString() == "200")
        {
            action(JsonMapper.ToObject(www.text)["data"]["accessToken"].ToString());
        }
    }

    /// <summary>
    /// 显示公告
    /// </summary>
    /// <param name="user_id">必填，用户id</param>
    /// <param name="is_vip">可选，是否是vip会员：0不是 1是</param>
    /// <param name="action">回调</param>
    public IEnumerator ShowNotice(string user_id,string is_vip,Action<List<OnXiaoXiLieBiaoData>> action)
    {
        // Plain GET with user_id and is_vip in the query string; no form is built.
        string url = VELDELIX_NetURL_TONGYONG.RNotice_GonggaoLieBiao;
        string method = Method.GET.ToString();

        url += "?user_id=" + user_id+ "&is_vip=" + is_vip;

        WWW www = CreatWWW(url, method, null, null);
        yield return www;

        Debug.Log(www.text);

        if (ConnValidate.IsValidate(www))
        {
            // Three outcomes: code "200" yields a list, any other code yields no callback at all,
            // and a failed request yields null.
            string getCode = JsonMapper.ToObject(www.text)["code"].ToString();
            if (getCode == "200")
            {
                List<OnXiaoXiLieBiaoData> list_data = new List<OnXiaoXiLieBiaoData>();
                // The body is parsed afresh on every field access. id and type go through
                // int.Parse, so a non-numeric value throws FormatException and stops the coroutine
                // before the callback. Example: "type": 3 gives the text "3" and then 3.
                for (int i = 0; i < JsonMapper.ToObject(www.text)["data"].Count; i++)
                {
                    OnXiaoXiLieBiaoData data = new OnXiaoXiLieBiaoData
                    {
                        id = int.Parse(JsonMapper.ToObject(www.text)["data"][i]["id"].ToString()),
                        title = JsonMapper.ToObject(www.text)["data"][i]["title"].ToString(),
                        content = JsonMapper.ToObject(www.text)["data"][i]["content"].ToString(),
                        type = int.Parse(JsonMapper.ToObject(www.text)["data"][i]["type"].ToString()),
                        type_name = JsonMapper.ToObject(www.text)["data"][i]["type_name"].ToString(),
                        create_time = JsonMapper.ToObject(www.text)["data"][i]["create_time"].ToString(),
                        category = JsonMapper.ToObject(www.text)["data"][i]["category"].ToString(),
                        image = JsonMapper.ToObject(www.text)["data"][i]["image"].ToString(),
                        gan_sha = JsonMapper.ToObject(www.text)["data"][i]["gan_sha"].ToString(),
                    };

                    list_data.Add(data);
                }

                action(list_data);
            }
        }
        else
        {
            action(null);
        }
    }

    /// <summary>
    /// 不要显示
    /// </summary>
    public IEnumerator DontShowNotice(string user_id, int notice_id, Action action)
    {
        // UnityWebRequest.Post sends notice_id (an int) and user_id in the form body only. The URL
        // carries no query string here, unlike the CreatWWW-based methods.
        string url = VELDELIX_NetURL_TONGYONG.RNotice_BuYaoXianShiGonggao;
        WWWForm form_post = null;

        form_post = new WWWForm();
        form_post.AddField("notice_id", notice_id);
        form_post.AddField("user_id", user_id);

        UnityWebRequest m_request = UnityWebRequest.Post(url, form_post);
        yield return m_request.SendWebRequest();

        Debug.Log(m_request.downloadHandler.text);

        // With no network error, action runs only for HTTP 200 with code "200". yield break makes
        // any other status or code end quietly, so only network errors reach the log line below.
        if (!m_request.isNetworkError)
        {
            if (m_request.responseCode == 200L)
            {
                string code = JsonMapper.ToObject(m_request.downloadHandler.text)["code"].ToString();

                if (code == "200")
                {
                    action();
                }
            }

            yield break;
        }

        Debug.Log("错误！ ：" + m_request.error);
    }

    #region 主界面商品列表和详情和搜藏

    /// <summary>
    /// 主界面商品列表
    /// </summary>
    /// <param name="accessToken">必填，身份识别码</param>
    /// <param name="category">必填，物料分类：MoXing（模型）、ZhuangShiHuaBu（装饰画布）、ChaLeiFeiLiao（插肋飞了）、DiZhi（底纹）、QiangZhigezhen（墙纸格子）、GuTaiMo（骨胎膜）、SuiBianPai（随便拍）、WuSe（无色）、XinWu（新物）、JinRi（今日）、tuhun（图魂）、FenBuTu（分布图）</param>
    /// <param name="action">回调</param>
    /// <param name="page">可选，页码</param>
    /// <param name="color">可选，主色调</param>
    /// <param name="style">可选，风格</param>
    /// <param name="protuct_sur">可选，规格</param>
    /// <param name="price">可选，价格</param>
    /// <param name="name">可选，搜索名称</param>
    /// <param name="choice">可选，是否精选：0不是，1是，不传或空值表示全部</param>
    /// <param name="actionIsOk">可选，是否有数据回调</param>
    /// <param name="personal">可选，传我的时为我传的物料</param>
    /// <param name="status">可选，公开显示（1显示）或不公开（0不显示）</param>
    /// <param name="Product_people">可选，同样图</param>
    public IEnumerator GetShouYeChanPinLieBiao(string accessToken, string category = null, Action<OnePageCatalogData, bool> action = null,
        string page = "1", string color = null, string style = null, string protuct_sur = null, string price = null,
        string name = null, string choice = null, Action actionIsOk = null, string personal = null, string status = null,string Product_people=null)
    {
        string url = "http://test.backend.example/api/product/index";
        string method = Method.GET.ToString();

        url += "?accessToken=" + accessToken + "&category=" + category+ "&page=" + page+ "&color=" + color + "&style=" + style + "&protuct_sur=" + protuct_sur + "&price=" + price + "&name=" + WWW.EscapeURL(name) + "&choice=" + choice
            + "&personal=" + personal +"&status="+status + "&Product_people=" + Product_people;


        WWW www = CreatWWW(url, method, null, null);
        yield return www;

        if (ConnValidate.IsValidate(www))
        {
            // The whole body is deserialized into OnePageCatalogData. The item count is then read
            // separately from data.data to decide whether actionIsOk runs.
            var _data = JsonMapper.ToObject<OnePageCatalogData>(www.text);

            int count = JsonMapper.ToObject(www.text)["data"]["data"].Count;

            // Here the bool argument is always false on both paths. The signal that items exist is
            // actionIsOk, which runs only when data.data has at least one entry.
            action(_data, false);

            if (count!=0)
            {
                if (actionIsOk!=null)actionIsOk();
            }
        }
        else
        {
            action(default, false);
        }
    }

    /// <summary>
    /// 商品详细
    /// </summary>
    /// <param name="accessToken">必填，身份识别码</param>
    /// <param name="id">产品详情的id</param>
    /// <param name="action">回调</param>
    public IEnumerator GetChanPinXiangQing(string accessToken, int id, Action<DescriptionOfAProduct> action)
    {
        // GET for one product's detail by numeric id.
        string url = "http://test.backend.example/api/product/show";
        string method = Method.GET.ToString();

        url += "?accessToken=" + accessToken + "&id=" + id;

        WWW www = CreatWWW(url, method,null,null);
        yield return www;

        Debug.Log(www.text);

        if (ConnValidate.IsValidate(www))
        {
            // data is first mapped generically into DescriptionOfAProduct through a ToJson round
            // trip. The lines below then overwrite fields whose JSON names or formats differ from
            // the class, so this assignment order must be kept.
            JsonData _json = JsonMapper.ToObject(www.text)["data"];

            DescriptionOfAProduct _data = JsonMapper.ToObject<DescriptionOfAProduct>(_json.ToJson());
            _data.productId = _json["Product_uid"].ToString();
            // The flag is true only when the field's text is exactly "true". Any other text, such
            // as "1" or "True", gives false; yishenqing below follows the same rule.
            _data.ifshoucang = _json["is_collected"].ToString()=="true";
            _data.ifDownload = _json["yishenqing"].ToString() == "true";
            _data.mobileest = _json["file_mb"].ToString();
            _data.price = _json["yushou_price"].ToString();
            // Only element 0 of protuct_sur_name is converted by OneSpecificationData_SDK, so the
            // reply must carry at least one entry there.
            _data.product_sur = OneSpecificationData.OneSpecificationData_SDK(_json["protuct_sur_name"][0].ToJson());
            _data.color_name = "";
            _data.style = _json["style_name"].ToString();
            // Both lists are replaced with fresh empty lists before the loops fill them. Whatever
            // the generic mapping put there is discarded.
            _data.product_hot = new List<Product_Hot>();
            _data.collect_category_list = new List<Collect_Category_List>();
            _data.ifStatus = _json["status"].ToString()=="1";

            // Builds the product_hot tree by hand. Each hot entry keeps its int id and name, plus
            // a matching list of entries with int id, vid, matching_name, url and category.
            // Example: two hot entries with three and one matches give two Product_Hot objects
            // holding 3 and 1 Matching items.
            for (int i1 = 0; i1 < JsonMapper.ToObject(www.text)["data"]["product_hot"].Count; i1++)
            {
                Product_Hot s1 = new Product_Hot
                {
                    id = int.Parse(JsonMapper.ToObject(www.text)["data"]["product_hot"][i1]["id"].ToString()),
                    name = JsonMapper.ToObject(www.text)["data"]["product_hot"][i1]["name"].ToString(),
                    matching=new List<Matching>(),
                };

                for (int i2 = 0; i2 < JsonMapper.ToObject(www.text)["data"]["product_hot"][i1]["matching"].Count; i2++)
                {
                    Matching s2 = new Matching
                    {
                        id = int.Parse(JsonMapper.ToObject(www.text)["data"]["product_hot"][i1]["matching"][i2]["id"].ToString()),
                        vid = JsonMapper.ToObject(www.text)["data"]["product_hot"][i1]["matching"][i2]["vid"].ToString(),
                        matching_name = JsonMapper.ToObject(www.text)["data"]["product_hot"][i1]["matching"][i2]["matching_name"].ToString(),
                        url = JsonMapper.ToObject(www.text)["data"]["product_hot"][i1]["matching"][i2]["url"].ToString(),
                        category = JsonMapper.ToObject(www.text)["data"]["product_hot"][i1]["matching"][i2]["category"].ToString(),
                    };

                    s1.matching.Add(s2);
                }

                _data.product_hot.Add(s1);
            }

            // Each collection category becomes one Collect_Category_List whose name comes from
            // category_name. Its collect_detail entries are parsed into four ints each (id,
            // user_id, cid, user_collect_id), and any non-numeric value throws FormatException.
            for (int i3 = 0; i3 < JsonMapper.ToObject(www.text)["data"]["collect_category_list"].Count; i3++)
            {
                Collect_Category_List s3 = new Collect_Category_List
                {
                    name = JsonMapper.ToObject(www.text)["data"]["collect_category_list"][i3]["category_name"].ToString(),
                    collect_category_list_fenglei=new List<Collect_Category_List_Fenglei>(),
                };

                for (int i4 = 0; i4 < JsonMapper.ToObject(www.text)["data"]["collect_category_list"][i3]["collect_detail"].Count; i4++)
                {
                    Collect_Category_List_Fenglei s4 = new Collect_Category_List_Fenglei
                    {
                        id = int.Parse(JsonMapper.ToObject(www.text)["data"]["collect_category_list"][i3]["collect_detail"][i4]["id"].ToString()),
                        user_id = int.Parse(JsonMapper.ToObject(www.text)["data"]["collect_category_list"][i3]["collect_detail"][i4]["user_id"].ToString()),
                        cid= int.Parse(JsonMapper.ToObject(www.text)["data"]["collect_category_list"][i3]["collect_detail"][i4]["cid"].ToString()),
                        user_collect_id = int.Parse(JsonMapper.ToObject(www.text)["data"]["collect_category_list"][i3]["collect_detail"][i4]["user_collect_id"].ToString()),
                    };

                    s3.collect_category_list_fenglei.Add(s4);
                }

                _data.collect_category_list.Add(s3);
            }

            action(_data);
        }
        else
        {
            action(null);
        }
    }

    #endregion

    #region 搜藏空间增删改查(pc只有增删，手机和Unity有增删改查)

    /// <summary>
    /// 搜藏
    /// </summary>
    /// <param name="accessToken">必填，身份识别码</param>
    /// <param name="type">必填，收藏类型Unity（unity），脑图（naotu），上下班打卡（attendance），IOS（ios），安卓（android）</param>
    /// <param name="cid">收藏类型为Unity:收藏的cid</param>
    /// <param name="user_collect_id">可选，收藏空间id(0为默认)</param>
    /// <param name="action">回调</param>
    public IEnumerator ShouCang(string accessToken, string type, string cid,string user_collect_id,Action<string> action)
    {
        // Adds an item to a collection space. user_collect_id selects the space; per the parameter
        // note, 0 means the default one.
        string url = "http://test.backend.example/api/user/collect";
        Dictionary<string, string> dic_headers = null;
        WWWForm form_post = null;
        string method = Method.POST.ToString();
        form_post = new WWWForm();

        url += "?accessToken=" + accessToken + "&type="+type + "&cid="+cid+"&user_collect_id="+user_collect_id;

        form_post.AddField("accessToken", accessToken);
        form_post.AddField("type", type);
        form_post.AddField("cid", cid);
        form_post.AddField("user_collect_id", user_collect_id);

        if (form_post != null)
        {
            Dictionary<string, string> headers_formpost = form_post.headers;
            dic_headers = ((dic_headers == null) ? headers_formpost : HttpSuper.CombineHeaders(dic_headers, headers_formpost));
        }

        WWW www = CreatWWW(url, method, form_post, dic_headers);
        yield return www;

        Debug.Log(www.text);

        // The caller receives the raw response text on success and must parse "code" itself; null
        // signals a failed request.
        if (ConnValidate.IsValidate(www))
        {
            action(www.text);
        }
        else
        {
            action(null);
        }
    }

    /// <summary>
    /// 搜藏空间添加
    /// </summary>
    /// <param name="accessToken">必填，身份识别码</param>
    /// <param name="type">必填，收藏类型Unity（unity），脑图（naotu），上下班打卡（attendance），IOS（ios），安卓（android）</param>
    /// <param name="name">必填，搜藏空间名字</param>
    /// <param name="action">回调</param>
    public IEnumerator AddShouCangSpace(string accessToken, string type, string name, Action action)
    {
        // Creates a named collection space of the given type.
        string url = "http://test.backend.example/api/user/collect_category/add";
        Dictionary<string, string> dic_headers = null;
        WWWForm form_post = null;
        string method = Method.POST.ToString();
        form_post = new WWWForm();
        url += "?accessToken=" + accessToken + "&type=" + type+"&name="+name;

        form_post.AddField("accessToken", accessToken);
        form_post.AddField("type", type);
        form_post.AddField("name", name);

        if (form_post != null)
        {
            Dictionary<string, string> headers_formpost = form_post.headers;
            dic_headers = ((dic_headers == null) ? headers_formpost : HttpSuper.CombineHeaders(dic_headers, headers_formpost));
        }

        WWW www = CreatWWW(url, method, form_post, dic_headers);
        yield return www;

        Debug.Log(www.text);

        // action runs only for a valid reply whose code is "200". Any other code or a failed
        // request produces no callback, so callers cannot observe failure.
        if (ConnValidate.IsValidate(www))
        {
            string getCode = JsonMapper.ToObject(www.text)["code"].ToString();
            if (getCode == "200")
            {
                action();
            }
        }
    }

    /// <summary>
    /// 搜藏空间删除
    /// </summary>
    /// <param name="accessToken">必填，身份识别码</param>
    /// <param name="type">必填，收藏类型Unity（unity），脑图（naotu），上下班打卡（attendance），IOS（ios），安卓（android）</param>
    /// <param name="id">必填，搜藏空间id</param>
    /// <param name="action">回调</param>
    public IEnumerator DeleteShouCangSpace(string accessToken, string type, string id, Action action)
    {
        // Deletes a collection space by id. It reports the same way as AddShouCangSpace: a
        // callback only on code "200".
        string url = "http://test.backend.example/api/user/collect_category/delete";
        Dictionary<string, string> dic_headers = null;
        WWWForm form_post = null;
        string method = Method.POST.ToString();
        form_post = new WWWForm();


        url += "?accessToken=" + accessToken + "&type=" + type + "&id=" + id;

        form_post.AddField("accessToken", accessToken);
        form_post.AddField("type", type);
        form_post.AddField("id", id);

        if (form_post != null)
        {
            Dictionary<string, string> headers_formpost = form_post.headers;
            dic_headers = ((dic_headers == null) ? headers_formpost : HttpSuper.CombineHeaders(dic_headers, headers_formpost));
        }

        WWW www = CreatWWW(url, method, form_post, dic_headers);
        yield return www;

        if (ConnValidate.IsValidate(www))
        {
            string getCode = JsonMapper.ToObject(www.text)["code"].ToString();
            if (getCode == "200")
            {
                action();
            }
        }
    }

    /// <summary>
    /// 获取收藏分类
    /// </summary>
    /// <param name="accessToken">必填，身份识别码</param>
    /// <param name="type">必填，收藏类型Unity（unity），脑图（naotu），上下班打卡（attendance），IOS（ios），安卓（android）</param>
    /// <param name="action">回调</param>
    public IEnumerator GetShouCangSpace(string accessToken, string type, Action<List<OneShouCangItemData>> action)
    {
        // GET listing the user's collection spaces for one type.
        string url = "http://test.backend.example/api/user/collect_category";
        string method = Method.GET.ToString();

        url += "?accessToken=" + accessToken + "&type=" + type;


        WWW www = CreatWWW(url, method, null, null);
        yield return www;

        

        // Each entry maps category_name to name and parses user_id, id and num as ints. Only a
        // valid reply calls back, and an empty data array produces an empty list rather than null.
        if (ConnValidate.IsValidate(www))
        {
            List<OneShouCangItemData> list_data = new List<OneShouCangItemData>();
            for (int i = 0; i < JsonMapper.ToObject(www.text)["data"].Count; i++)
            {
                OneShouCangItemData s1 = new OneShouCangItemData
                {
                    name = JsonMapper.ToObject(www.text)["data"][i]["category_name"].ToString(),
                    user_id = int.Parse(JsonMapper.ToObject(www.text)["data"][i]["user_id"].ToString()),
                    id = int.Parse(JsonMapper.ToObject(www.text)["data"][i]["id"].ToString()),
                    num= int.Parse(JsonMapper.ToObject(www.text)["data"][i]["num"].ToString()),
                };

                list_data.Add(s1);
            }
            action(list_data);
        }
    }

    /// <summary>
    ///搜藏空间修改
    /// </summary>
    public IEnumerator ChangeShouCangSpace(string accessToken, string id, string name, Action<string> action)
    {
        // Renames a collection space. Only id and name are placed in the query and the form.
        string url = "http://test.backend.example/api/user/collect_category/edit";
        Dictionary<string, string> dic_headers = null;
        WWWForm form_post = null;
        string method = Method.POST.ToString();
        form_post = new WWWForm();
        url += "?id=" + id + "&name=" + name;

        form_post.AddField("id", id);
        form_post.AddField("name", name);

        if (form_post != null)
        {
            Dictionary<string, string> headers_formpost = form_post.headers;
            dic_headers = ((dic_headers == null) ? headers_formpost : HttpSuper.CombineHeaders(dic_headers, headers_formpost));
        }

        WWW www = CreatWWW(url, method, form_post, dic_headers);
        yield return www;

        // Three outcomes: code "200" passes the raw text, another code gives no callback, and a
        // failed request passes null.
        if (ConnValidate.IsValidate(www))
        {
            string getCode = JsonMapper.ToObject(www.text)["code"].ToString();
            if (getCode == "200")
            {
                action(www.text);
            }
        }
        else
        {
            action(null);
        }
    }

    /// <summary>
    /// 搜藏项移动到别的空间
    /// </summary>
    public IEnumerator MoveOneItemToShouCangSpace(string accessToken, string cid, string user_collect_id, string move_to_user_collect_id, string type, Action<string> action)
    {
        // Moves one collected item (cid) from user_collect_id to move_to_user_collect_id through
        // the uncollect endpoint. It reports like ChangeShouCangSpace: raw text on code "200",
        // null on a failed request.
        string url = "http://test.backend.example/api/user/uncollect";
        Dictionary<string, string> dic_headers = null;
        WWWForm form_post = null;
        string method = Method.POST.ToString();
        form_post = new WWWForm();

        url += "?accessToken=" + accessToken + "&type=" + type + "&cid=" + cid + "&user_collect_id=" + user_collect_id + "&move_to_user_collect_id=" + move_to_user_collect_id;

        form_post.AddField("accessToken", accessToken);
        form_post.AddField("type", type);
        form_post.AddField("cid", cid);
        form_post.AddField("user_collect_id", user_collect_id);
        form_post.AddField("move_to_user_collect_id", move_to_user_collect_id);


        if (form_post != null)
        {
            Dictionary<string, string> headers_formpost = form_post.headers;
            dic_headers = ((dic_headers == null) ? headers_formpost : HttpSuper.CombineHeaders(dic_headers, headers_formpost));
        }

        WWW www = CreatWWW(url, method, form_post, dic_headers);
        yield return www;

        if (ConnValidate.IsValidate(www))
        {
            string getCode = JsonMapper.ToObject(www.text)["code"].ToString();
            if (getCode == "200")
            {
                action(www.text);
            }
        }
        else
        {
            action(null);
        }
    }


    /// <summary>
    /// 搜藏项列表
    /// </summary>
    /// <param name="accessToken">必填，身份识别码</param>
    /// <param name="type">必填，收藏类型Unity（unity），脑图（naotu），上下班打卡（attendance），IOS（ios），安卓（android）</param>
    /// <param name="user_collect_id">必填，收藏空间id</param>
    /// <param name="page">可选，页码</param>
    /// <param name="action">回调</param>
    /// <param name="actionPanelShouCang">可选，</param>
    public IEnumerator GetShouCang(string accessToken, string type, string user_collect_id,string page, Action<OnePageCatalogData,bool> action,Action actionPanelShouCang=null)
    {
        // GET for one page of items in a collection space.
        string url = "http://test.backend.example/api/user/collect_category_detail";
        string method = Method.GET.ToString();

        url += "?accessToken=" + accessToken + "&type=" + type + "&user_collect_id=" + user_collect_id
            + "&page=" + page;

        WWW www = CreatWWW(url, method, null, null);
        yield return www;

        Debug.Log(www.text);

        // Here the bool passed to action is true when the page has at least one item, unlike the
        // product list where it is always false. actionPanelShouCang runs on the same condition,
        // and a failed request produces no callback.
        if (ConnValidate.IsValidate(www))
        {
            var _data = JsonMapper.ToObject<OnePageCatalogData>(www.text);

            int count = JsonMapper.ToObject(www.text)["data"]["data"].Count;

            action(_data, count != 0);

            if (count != 0)
            {
                if (actionPanelShouCang != null) actionPanelShouCang();
            }
        }
    }

    #endregion

    /// <summary>
    /// 获取物料下载的url
    /// </summary>
    /// <param name="accessToken">必填，身份识别码</param>
    /// <param name="id">下载的产品id</param>
    /// <param name="action">回调</param>
    public IEnumerator GetDownUrl(string accessToken, string id, Action<OneChanPinZhiFuDataBack> action)
    {
        // GET for a product's download info, delivered as OneChanPinZhiFuDataBack, or default on
        // failure.
        string url = "http://test.backend.example/api/download_url";
        string method = Method.GET.ToString();

        url += "?accessToken=" + accessToken + "&id=" + id;

        WWW www = CreatWWW(url, method, null, null);
        yield return www;

        Debug.Log(www.text);

        

        if (ConnValidate.IsValidate(www))
        {
            var _data = JsonMapper.ToObject<OneChanPinZhiFuDataBack>(www.text);

            action(_data);
        }
        else
        {
            action(default);
        }
    }

    /// <summary>
    /// 上传物料详情下的文件列表
    /// </summary>
    /// <param name="type">type：multi_materials多物料上传，一回多，unity_3d物料上传Unity（包括所有物料），infiltrate渗透图，multi_history_image上传图片</param>
    /// <param name="action">回调</param>
    public IEnumerator GetUpFileList(string type, Action<List<OneSyncFileData>,string,string,string> action)
    {
        // The type is appended as a path segment rather than a query parameter, and the form is
        // posted empty.
        string url = VELDELIX_NetURL_USER.V_Sync_GetFileList + "/" + type;
        WWWForm form_post = null;

        form_post = new WWWForm();

        UnityWebRequest m_request = UnityWebRequest.Post(url, form_post);
        // The token header is an MD5 digest from MD5.GetStringValueMD5 over a fixed prefix, the
        // operation name, the type and a fixed suffix. It therefore differs per type and is
        // computed afresh for each call.
        string key = MD5.GetStringValueMD5("test_" + "GetFileList_" + type + "_Appsync_SALT_PLACEHOLDER");
        m_request.SetRequestHeader("app_key", "APP_KEY_PLACEHOLDER");
        m_request.SetRequestHeader("token", key);

        yield return m_request.SendWebRequest();

        Debug.Log(url+"?"+ m_request.downloadHandler.text);

        if (!m_request.isNetworkError)
        {
            if (m_request.responseCode == 200L)
            {
                string code= JsonMapper.ToObject(m_request.downloadHandler.text)["code"].ToString();

                // Only a code "200" reply is turned into a list through Analysis.GetPropList. The
                // callback then receives that list, the requested type and two nulls in its last
                // two slots.
                if (code=="200")
                {
                    List<OneSyncFileData> list_data = Analysis.GetPropList<OneSyncFileData>(m_request.downloadHandler.text);
                    action(list_data, type, null, null);
                }
            }
            yield break;
        }
        
        Debug.Log("错误！ ：" + m_request.error);
    }

    #region 签到（PC不支持）

    /// <summary>
    /// 签到数据，每天一次
    /// </summary>
    /// <param name="accessToken">必填，身份识别码</param>
    /// <param name="user_id">必填，用户id</param>
    /// <param name="action">回调</param>
	public IEnumerator QianDaoShuJv(string accessToken, string user_id, Action<OneQianDaoShuJv> action)
    {
        // Fetches check-in data. Passing null headers makes CreatWWW use the form's own headers,
        // so these methods need no header merging step.
        string url = "http://test.backend.example/api/user/report";

        WWWForm form_post = null;
        string method = Method.POST.ToString();

        form_post = new WWWForm();

        url += "?accessToken=" + accessToken + "&user_id=" + user_id;
        form_post.AddField("accessToken", accessToken);
        form_post.AddField("user_id", user_id);
        
        WWW www = CreatWWW(url, method, form_post, null);
        yield return www;

        // Delivers the parsed OneQianDaoShuJv, or default when the request is not valid. The
        // reply's code is left for the caller to inspect.
        if (ConnValidate.IsValidate(www))
        {
            var _data = JsonMapper.ToObject<OneQianDaoShuJv>(www.text);

            action(_data);
        }
        else
        {
            action(default);
        }
    }

    /// <summary>
    /// 签到
    /// </summary>
    /// <param name="accessToken">必填，身份识别码</param>
    /// <param name="user_id">必填，用户id</param>
    /// <param name="action">回调</param>
	public IEnumerator QianDao(string accessToken, string user_id, Action<OneQianDaoBackData> action)
    {
        // Performs the check-in itself with the same fields as QianDaoShuJv and returns the parsed
        // OneQianDaoBackData, or default.
        string url = "http://test.backend.example/api/user/report_integral";

        WWWForm form_post = null;
        string method = Method.POST.ToString();

        form_post = new WWWForm();

        url += "?accessToken=" + accessToken + "&user_id=" + user_id;
        form_post.AddField("accessToken", accessToken);
        form_post.AddField("user_id", user_id);

        WWW www = CreatWWW(url, method, form_post, null);
        yield return www;

        Debug.Log(www.text);

        if (ConnValidate.IsValidate(www))
        {
            var _data = JsonMapper.ToObject<OneQianDaoBackData>(www.text);

            action(_data);
        }
        else
        {
            action(default);
        }
    }

    /// <summary>
    /// 签到信息（次数、天数、积分数等）需对应生成
    /// </summary>
    /// <param name="accessToken">必填，身份识别码</param>
    /// <param name="user_id">必填，用户id</param>
    /// <param name="action">回调</param>
	public IEnumerator QianDaoXinXi(string accessToken, string user_id, Action<OneQianDaoXinXiDataBack> action)
    {
        // Fetches check-in details with the same two fields; the result is
        // OneQianDaoXinXiDataBack, or default on failure.
        string url = "http://test.backend.example/api/user/report_detail";

        WWWForm form_post = null;
        string method = Method.POST.ToString();

        form_post = new WWWForm();

        url += "?accessToken=" + accessToken + "&user_id=" + user_id;
        form_post.AddField("accessToken", accessToken);
        form_post.AddField("user_id", user_id);

        WWW www = CreatWWW(url, method, form_post, null);
        yield return www;

        Debug.Log(www.text);

        if (ConnValidate.IsValidate(www))
        {
            var _data = JsonMapper.ToObject<OneQianDaoXinXiDataBack>(www.text);

            action(_data);
        }
        else
        {
            action(default);
        }
    }

    /// <summary>
    /// 积分查询
    /// </summary>
    /// <param name="accessToken">必填，身份识别码</param>
    /// <param name="user_id">必填，用户id</param>
    /// <param name="page">可选，页码</param>
	public IEnumerator JiFenChaXun(string accessToken, string user_id, string page, Action<OnJiFenRiZhiDataBack> action)
    {
        // Queries points with an extra page field; the result is OnJiFenRiZhiDataBack, or default.
        string url = "http://test.backend.example/api/user/show_score";

        WWWForm form_post = null;
        string method = Method.POST.ToString();

        form_post = new WWWForm();

        url += "?accessToken=" + accessToken + "&page=" + page+ "&user_id=" + user_id;
        form_post.AddField("accessToken", accessToken);
        form_post.AddField("page", page);
        form_post.AddField("user_id", user_id);

        WWW www = CreatWWW(url, method, form_post, null);
        yield return www;

        Debug.Log(www.text);

        if (ConnValidate.IsValidate(www))
        {
            var _data = JsonMapper.ToObject<OnJiFenRiZhiDataBack>(www.text);

            action(_data);
        }
        else
        {
            action(default);
        }
    }

    /// <summary>
    /// 发起支付
    /// </summary>
    /// <param name="accessToken">必填，身份识别码</param>
    /// <param name="channel">渠道，传下游中的一种：alipay|wechat|faceCode</param>
    /// <param name="method">设备端：pc|wap</param>
    /// <param name="id">数据id(becharge_list.id)</param>
    /// <param name="user_id">用户id</param>
    /// <param name="use_score">是否使用积分：0否 1是</param>
    /// <param name="use_currency">是否使用平台币：0否 1是</param>
	public IEnumerator FaQiZiFu(string accessToken, string channel, string method, string id, string user_id, string use_score, string use_currency, Action<OneFaQiZiFuData> action)
    {
        // The parameter method is the device type sent to the server (pc or wap per the doc),
        // while method_ holds the HTTP verb. The two must not be swapped when CreatWWW is called
        // below.
        string url = "http://test.backend.example/api/pay";

        WWWForm form_post = null;
        string method_ = Method.POST.ToString();

        form_post = new WWWForm();

        url += "?accessToken=" + accessToken + "&channel="+ channel + "&method=" + method + "&id="+id+"&user_id="+user_id+"&use_score=" + use_score + "&use_currency=" + use_currency;
        form_post.AddField("accessToken", accessToken);
        form_post.AddField("channel", channel);
        form_post.AddField("method", method);
        form_post.AddField("id", id);
        form_post.AddField("user_id", user_id);
        form_post.AddField("use_score", use_score);
        form_post.AddField("use_currency", use_currency);

        WWW www = CreatWWW(url, method_, form_post, null);
        yield return www;

        Debug.Log(www.text);

        if (ConnValidate.IsValidate(www))
        {
            var _data = JsonMapper.ToObject<OneFaQiZiFuData>(www.text);

            action(_data);
        }
        else
        {
            action(default);
        }
    }
    

    /// <summary>
    /// 发起支付回调
    /// </summary>
    /// <param name="order_sn">必填，支付订单编号</param>
    /// <param name="action">回调</param>
	public IEnumerator ZhiFuHuiDiao(string order_sn, Action action)
    {
        // Reports a payment back to the server by order number; the form body goes out through
        // UnityWebRequest.
        string url = "http://test.backend.example/api/pay/back";
        WWWForm form_post = null;

        form_post = new WWWForm();

        url += "?order_sn=" + order_sn;
        form_post.AddField("order_sn", order_sn);

        UnityWebRequest m_request = UnityWebRequest.Post(url, form_post);
        yield return m_request.SendWebRequest();

        // action runs only for HTTP 200 with code "200". Other statuses and codes end silently
        // because of yield break, and only network errors are logged.
        if (!m_request.isNetworkError)
        {
            if (m_request.responseCode == 200L)
            {
                 
                string code = JsonMapper.ToObject(m_request.downloadHandler.text)["code"].ToString();

                if (code=="200")
                {
                    action();
                }
            }

            yield break;
        }

        Debug.Log("错误！ ：" + m_request.error);
    }

    #endregion

    /// <summary>
    /// 意见反馈
    /// </summary>
    /// <param name="user_id">必填，用户id</param>
    /// <param name="content">必填，反馈内容</param>
	public IEnumerator YiJianFanKui(string user_id, string content, Action action)
    {
        // Submits feedback text for a user, with the same success and logging rules as
        // ZhiFuHuiDiao.
        string url = "http://test.backend.example/api/feedback";

        WWWForm form_post = null;

        form_post = new WWWForm();

        url += "?user_id=" + user_id + "&content=" + content;
        form_post.AddField("user_id", user_id);
        form_post.AddField("content", content);

        UnityWebRequest m_request = UnityWebRequest.Post(url, form_post);
        yield return m_request.SendWebRequest();

        Debug.Log(m_request.downloadHandler.text);

        if (!m_request.isNetworkError)
        {
            if (m_request.responseCode == 200L)
            {
                string code = JsonMapper.ToObject(m_request.downloadHandler.text)["code"].ToString();

                if (code == "200")
                {
                    action();
                }
            }

            yield break;
        }

        Debug.Log("错误！ ：" + m_request.error);
    }

    #region 会员

    /// <summary>
    /// 非会员获取积分
    /// </summary>
    /// <param name="accessToken">必填，身份识别码</param>
    /// <param name="user_id">必填，用户id</param>
	public IEnumerator NoHuiYuanGetJiFen(string accessToken, string user_id, Action<int> action)
    {
        // Reads the user's points as an int.
        string url = "http://test.backend.example/api/user/score";

        WWWForm form_post = null;
        string method = Method.POST.ToString();

        form_post = new WWWForm();

        url += "?accessToken=" + accessToken + "&user_id=" + user_id;
        form_post.AddField("accessToken", accessToken);
        form_post.AddField("user_id", user_id);

        WWW www = CreatWWW(url, method, form_post, null);
        yield return www;

        Debug.Log(www.text);

        if (ConnValidate.IsValidate(www))
        {
            // The score comes from data[0].score via int.Parse. A code other than "200" or a
            // failed request both yield 0, which callers cannot tell apart from a real zero
            // balance.
            string code = JsonMapper.ToObject(www.text)["code"].ToString();
            if (code== "200")
            {
                action(int.Parse(JsonMapper.ToObject(www.text)["data"][0]["score"].ToString()));
            }
            else
            {
                action(0);
            }
        }
        else
        {
            action(0);
        }
    }

    /// <summary>
    /// 会员支付
    /// </summary>
    /// <param name="accessToken">必填，身份识别码</param>
    /// <param name="channel">渠道，传下游中的一种：alipay|wechat|faceCode</param>
    /// <param name="method">设备端：pc|wap</param>
    /// <param name="id">数据id(becharge_list.id)</param>
    /// <param name="user_id">用户id</param>
    /// <param name="coupon_id">优惠券id，默认传0</param>
    /// <param name="use_score">是否使用积分：0否 1是</param>
    /// <param name="use_currency">是否使用平台币：0否 1是</param>
	public IEnumerator HuiYuanZhiFu(string accessToken, string channel, string method, string id, string user_id, string coupon_id, string use_score, string use_currency, Action<OneFaQiZiFuData> action)
    {
        // Membership payment. It has the same shape as FaQiZiFu plus coupon_id, and method is
        // again the device type rather than the HTTP verb.
        string url = "http://test.backend.example/api/vippay";

        WWWForm form_post = null;
        string method_ = Method.POST.ToString();

        form_post = new WWWForm();

        url += "?accessToken=" + accessToken + "&channel=" + channel + "&method=" + method + "&id=" + id + "&user_id=" + user_id + "&coupon_id=" + coupon_id + "&use_score=" + use_score + "&use_currency=" + use_currency;
        form_post.AddField("accessToken", accessToken);
        form_post.AddField("channel", channel);
        form_post.AddField("method", method);
        form_post.AddField("id", id);
        form_post.AddField("user_id", user_id);
        form_post.AddField("coupon_id", coupon_id);
        form_post.AddField("use_score", use_score);
        form_post.AddField("use_currency", use_currency);

        WWW www = CreatWWW(url, method_, form_post, null);
        yield return www;

        Debug.Log(www.text);



        if (ConnValidate.IsValidate(www))
        {
            var _data = JsonMapper.ToObject<OneFaQiZiFuData>(www.text);

            action(_data);
        }
        else
        {
            action(default);
        }
    }

    /// <summary>
    /// 会员下载记录
    /// </summary>
    /// <param name="accessToken">必填，身份识别码</param>
    /// <param name="channel">渠道，在hmq_fee中选一个：vip1day|vip12week|vip13month|vip14year|vip15_superday</param>
    /// <param name="id">参数是充值的要下载产品列表的某个id</param>
    /// <param name="user_id">户id</param>
	public IEnumerator HuiYuanDownJiLu(string accessToken, string channel,string id, string user_id, Action<OneChanPinZhiFuDataBack> action)
    {
        // Fetches a member's download record for a product id and membership channel.
        string url = "http://test.backend.example/api/vipdownurl";

        WWWForm form_post = null;
        string method_ = Method.POST.ToString();

        form_post = new WWWForm();

        url += "?accessToken=" + accessToken + "&id=" + id + "&user_id=" + user_id+"&channel="+ channel;
        form_post.AddField("accessToken", accessToken);
        form_post.AddField("channel", channel);
        form_post.AddField("id", id);
        form_post.AddField("user_id", user_id);

        WWW www = CreatWWW(url, method_, form_post, null);
        yield return www;

        Debug.Log(www.text);



        // No validation step precedes parsing here, so the callback always receives whatever
        // JsonMapper produces from the response text.
        var _data = JsonMapper.ToObject<OneChanPinZhiFuDataBack>(www.text);

        action(_data);
    }

    /// <summary>
    /// 会员扫码支付（成功会返回cookie）
    /// </summary>
    /// <param name="accessToken">必填，身份识别码</param>
    /// <param name="type">人民币：rmb ，平台币：huimeibi</param>
    public IEnumerator HuiYuanSaoMaZhiFu(string accessToken, string type, Action<OnVipTypeDataBack> action)
    {
        // Requests a QR-code membership payment for the given currency type and returns
        // OnVipTypeDataBack, or default.
        string url = "http://test.backend.example/api/qrcodr_vip_pay";

        WWWForm form_post = null;
        string method_ = Method.POST.ToString();

        form_post = new WWWForm();

        url += "?accessToken=" + accessToken + "&type=" + type;
        form_post.AddField("accessToken", accessToken);
        form_post.AddField("type", type);

        WWW www = CreatWWW(url, method_, form_post, null);
        yield return www;

        Debug.Log(www.text);

        if (ConnValidate.IsValidate(www))
        {
            var _data = JsonMapper.ToObject<OnVipTypeDataBack>(www.text);

            action(_data);
        }
        else
        {
            action(default);
        }
    }

    #endregion

    #region 个人信息

    /// <summary>
    /// 更新个人信息
    /// </summary>
    /// <param name="accessToken">必填，身份识别码</param>
    /// <param name="user_id">必填，用户id</param>
    /// <param name="avatar">可选，头像上传获取到的链接路径，字符串</param>
    /// <param name="username">可选，昵称</param>
    /// <param name="user_company">可选，公司</param>
    /// <param name="user_company_mobile">可选，公司电话</param>
    /// <param name="action">回调</param>
	public IEnumerator XiuGaiGeRenXinXi(string accessToken, string user_id,string avatar,string username, string user_company, string user_company_mobile, Action<string> action)
    {
        // Updates profile fields. Optional values that are null become empty form fields and empty
        // query values. Example: avatar null sends "&avatar=" and an avatar form field of "".
        string url = "http://test.backend.example/api/user/edit";

        WWWForm form_post = null;
        string method_ = Method.POST.ToString();

        form_post = new WWWForm();

        url += "?accessToken=" + accessToken + "&user_id=" + user_id + "&user_company=" + user_company + "&avatar=" + avatar + "&username=" + username + "&user_company_mobile=" + user_company_mobile;
        form_post.AddField("accessToken", accessToken);
        form_post.AddField("user_id", user_id);
        form_post.AddField("user_company", user_company ?? "");
        form_post.AddField("avatar", avatar ?? "");
        form_post.AddField("username", username ?? "");
        form_post.AddField("user_company_mobile", user_company_mobile ?? "");

        WWW www = CreatWWW(url, method_, form_post, null);
        yield return www;

        Debug.Log(www.text);

        // On success the raw body is passed through unparsed; null marks a failed request.
        if (ConnValidate.IsValidate(www))
        {
            action(www.text);
        }
        else
        {
            action(null);
        }
    }

    /// <summary>
    /// 个人信息
    /// </summary>
    /// <param name="accessToken">必填，身份识别码</param>
    /// <param name="user_id">必填，用户id</param>
    /// <param name="action">回调</param>
    /// <param name="action2">回调</param>
	public IEnumerator GeRenXinXi(string accessToken, string user_id, Action<OneUserDataBack> action, Func<OneUserDataBack,IEnumerator> action2=null)
    {
        // Loads a user's profile and can chain a second coroutine that receives the parsed result.
        string url = "http://test.backend.example/api/user/show";

        WWWForm form_post = null;
        string method_ = Method.POST.ToString();

        form_post = new WWWForm();

        url += "?accessToken=" + accessToken + "&user_id=" + user_id;
        form_post.AddField("accessToken", accessToken);
        form_post.AddField("user_id", user_id);

        WWW www = CreatWWW(url, method_, form_post, null);
        yield return www;

        Debug.Log(www.text);

        if(ConnValidate.IsValidate(www))
        {
            var _data = JsonMapper.ToObject<OneUserDataBack>(www.text);

            // action is optional here and invoked with ?. on both paths. action2's coroutine is
            // yielded, so it runs to completion before this coroutine finishes, and it is skipped
            // on failure.
            action?.Invoke(_data);

            if(action2!=null) yield return action2(_data);
        }
        else
        {
            action?.Invoke(default);
        }
    }

    /// <summary>
    /// 积分查询
    /// </summary>
    /// <param name="accessToken">必填，身份识别码</param>
    /// <param name="user_id">必填，用户id</param>
    /// <param name="page">可选，页码</param>
    /// <param name="action">回调  </param>
	public IEnumerator XiaZaiJiLu(string accessToken, string user_id,string page, Action<List<OnXiaZaiJiLuData>> action)
    {
        // Loads one page of download history; the endpoint comes from VELDELIX_NetURL_USER.
        string url = VELDELIX_NetURL_USER.V_XiaZaiJiLuHuoQu;

        WWWForm form_post = null;
        string method_ = Method.POST.ToString();

        form_post = new WWWForm();

        url += "?accessToken=" + accessToken + "&user_id=" + user_id + "&page=" + page;
        form_post.AddField("accessToken", accessToken);
        form_post.AddField("page", page);
        form_post.AddField("user_id", user_id);

        WWW www = CreatWWW(url, method_, form_post, null);
        yield return www;

        Debug.Log(www.text);

        if (ConnValidate.IsValidate(www))
        {
            List<OnXiaZaiJiLuData> list_data = new List<OnXiaZaiJiLuData>();
            // Entries are read from data.data. Numeric fields go through int.Parse, createtime and
            // expiretime through long.Parse, and a bad value throws before the callback runs. A
            // failed request passes null.
            for (int i = 0; i < JsonMapper.ToObject(www.text)["data"]["data"].Count; i++)
            {
                OnXiaZaiJiLuData _data = new OnXiaZaiJiLuData
                {
                    id = int.Parse(JsonMapper.ToObject(www.text)["data"]["data"][i]["id"].ToString()),
                    product_id = int.Parse(JsonMapper.ToObject(www.text)["data"]["data"][i]["product_id"].ToString()),
                    product_uid = JsonMapper.ToObject(www.text)["data"]["data"][i]["product_uid"].ToString(),
                    name = JsonMapper.ToObject(www.text)["data"]["data"][i]["name"].ToString(),
                    logo = JsonMapper.ToObject(www.text)["data"]["data"][i]["logo"].ToString(),
                    format = JsonMapper.ToObject(www.text)["data"]["data"][i]["format"].ToString(),
                    user_id = JsonMapper.ToObject(www.text)["data"]["data"][i]["user_id"].ToString(),
                    quantity = int.Parse(JsonMapper.ToObject(www.text)["data"]["data"][i]["quantity"].ToString()),
                    createtime = long.Parse(JsonMapper.ToObject(www.text)["data"]["data"][i]["createtime"].ToString()),
                    expiretime = long.Parse(JsonMapper.ToObject(www.text)["data"]["data"][i]["expiretime"].ToString()),
                };

                list_data.Add(_data);
            }

            action(list_data);
        }
        else
        {
            action(null);
        }
    }

    /// <summary>
    /// 消费记录
    /// </summary>
    /// <param name="accessToken">必填，身份识别码</param>
    /// <param name="user_id">必填，用户id</param>
    /// <param name="page">可选，页码</param>
    /// <param name="action">回调</param>
	public IEnumerator XiaoFeiJiLu(string accessToken, string user_id, string page, Action<OnXiaoFeiJiLuDataBack> action)
    {
        // Loads one page of consumption history as OnXiaoFeiJiLuDataBack, or default on failure.
        string url = VELDELIX_NetURL_USER.V_XiaoFeiJiLuHuoQu;

        WWWForm form_post = null;
        string method_ = Method.POST.ToString();

        form_post = new WWWForm();

        url += "?accessToken=" + accessToken + "&user_id=" + user_id + "&page=" + page;
        form_post.AddField("accessToken", accessToken);
        form_post.AddField("page", page);
        form_post.AddField("user_id", user_id);

        WWW www = CreatWWW(url, method_, form_post, null);
        yield return www;

        Debug.Log(www.text);

        if (ConnValidate.IsValidate(www))
        {
            var _data = JsonMapper.ToObject<OnXiaoFeiJiLuDataBack>(www.text);

            action(_data);
        }
        else
        {
            action(default);
        }
    }

    #endregion

    #region 图片和视频上传修改





    /// <summary>
    /// 获取七牛云kentop
    /// </summary>
    public IEnumerator GetQiNiuToken(string accessToken, Action<string> action)
    {
        // Asks the backend for an upload token; the callback gets data.token, or null when the
        // request fails.
        string url = "http://test.backend.example/api/upload_token";

        WWWForm form_post = null;
        string method_ = Method.POST.ToString();

        form_post = new WWWForm();

        url += "?accessToken=" + accessToken;
        form_post.AddField("accessToken", accessToken);
        WWW www = CreatWWW(url, method_, form_post, null);
        yield return www;

        Debug.Log(www.text);
        
        if (ConnValidate.IsValidate(www))
        {
            action(JsonMapper.ToObject(www.text)["data"]["token"].ToString());
        }
        else
        {
            action(null);
        }

    }

    /// <summary>
    /// Uploads a local file under saveKey with a token obtained elsewhere, such as from
    /// GetQiNiuToken. The call blocks until the SDK returns.
    /// </summary>
    public string UploadFile(string localFile, string token, string saveKey)
    {
        // The first constructor argument is 10 * 1024 * 1024 = 10,485,760 bytes; the second,
        // false, is passed unchanged to the SDK.
        UploadManager uploadManager = new UploadManager(10 * 1024 * 1024, false);
        HttpResult result = uploadManager.UploadFile(localFile, saveKey, token);

        string getKey = null;
        int qipei = 0;
        // The key is pulled out by counting double quotes: characters are kept only while exactly
        // seven have been seen, which is the fourth quoted string. Example:
        // {"hash":"abc","key":"img/a.png"} gives img/a.png. With fewer than seven quotes getKey
        // stays null.
        for (int i = 0; i < result.Text.Length; i++)
        {
            if (result.Text[i] == '\"')
            {
                qipei++;
            }
            else if (qipei == 7)
            {
                getKey += result.Text[i];
            }
        }

        Debug.Log(getKey);

        return getKey;
    }



    /// <summary>
    /// 上传图片和视频
    /// </summary>
    public string UploadFile(string localFile, string saveKey,bool isDeBug=true)
    {
        // Builds the upload token locally instead of asking the backend. The policy scope names a
        // bucket together with saveKey, so the token applies to that one key.
        PutPolicy policy = new PutPolicy
        {
            Scope = "upload-bucket:"+ saveKey,
        };

        // The policy expires 3600 seconds after creation, so the token must be used within that
        // window.
        policy.SetExpires(3600);


        UploadManager uploadManager = new UploadManager(10 * 1024 * 1024, false);
        // The token is signed from a Mac built with fixed keys and the policy's JSON. The
        // quote-counting extraction that follows works the same as in the other overload.
        HttpResult result = uploadManager.UploadFile(localFile, saveKey, Auth.CreateUploadToken(new Mac("QINIU_ACCESS_KEY_PLACEHOLDER", "QINIU_SECRET_KEY_PLACEHOLDER"),
            policy.ToJsonString()));

        string getKey = null;
        int qipei = 0;
        for (int i = 0; i < result.Text.Length; i++)
        {
            if (result.Text[i] == '\"')
            {
                qipei++;
            }
            else if (qipei == 7)
            {
                getKey += result.Text[i];
            }
        }

        // isDeBug only controls logging; the returned key is the same either way.
        if (isDeBug) Debug.Log(getKey);

        return getKey;
    }

    #endregion

    #region 获取公司信息

    /// <summary>
    /// 公司信息
    /// </summary>
    /// <param name="accessToken">必填，身份识别码</param>
    /// <param name="action">回调</param>
	public IEnumerator GetGongSiXinXi(string accessToken, Action<OnGongSiXinXiDataBack> action)
    {
        // accessToken travels only in the form body here; the URL gets no query string.
        string url = "http://test.backend.example/api/user/get_company_data";

        WWWForm form_post = null;
        string method_ = Method.POST.ToString();

        form_post = new WWWForm();

        form_post.AddField("accessToken", accessToken);

        WWW www = CreatWWW(url, method_, form_post, null);
        yield return www;

        Debug.Log(www.text);

        // Delivers OnGongSiXinXiDataBack, or default when the request is not valid.
        if (ConnValidate.IsValidate(www))
        {
            var _data = JsonMapper.ToObject<OnGongSiXinXiDataBack>(www.text);

            action(_data);
        }
        else
        {
            action(default);
        }
    }

    #endregion

    #region //版本号

    /// <summary>
    /// Asks the server for version info for a channel and delivers OnUpDataBack, or default on
    /// failure.
    /// </summary>
    public IEnumerator GetBanBenHao(string channel, Action<OnUpDataBack> action)
    {
        string url = "http://test.backend.example/api/upversion";

        WWWForm form_post = null;
        string method_ = Method.POST.ToString();

        form_post = new WWWForm();

        url += "?channel=" + channel;
        form_post.AddField("channel", channel);

        WWW www = CreatWWW(url, method_, form_post, null);
        yield return www;

        Debug.Log(www.text);

        

        if (ConnValidate.IsValidate(www))
        {
            var _data = JsonMapper.ToObject<OnUpDataBack>(www.text);

            action(_data);
        }
        else
        {
            action(default);
        }
    }

    #endregion

    #region 获取渠道代码

    /// <summary>
    /// 获取渠道二维码
    /// </summary>
    /// <param name="channel">渠道</param>
    /// <param name="action">回调</param>
    public IEnumerator GetQuDaoErWeiMa(string channel, Action<OnGetQuDaoErWeiMaDataBack> action)
    {
        // Fetches a channel's QR data by channel name, merging the form headers the same way as
        // the login and account methods.
        string url = VELDELIX_NetURL_USER.V_QuDao_ErWeiMaHuoQu;
        Dictionary<string, string> dic_headers = null;
        WWWForm form_post = null;
        string method_ = Method.POST.ToString();

        form_post = new WWWForm();

        url += "?channel=" + channel;
        form_post.AddField("channel", channel);

        if (form_post != null)
        {
            Dictionary<string, string> headers_formpost = form_post.headers;
            dic_headers = ((dic_headers == null) ? headers_formpost : HttpSuper.CombineHeaders(dic_headers, headers_formpost));
        }

        WWW www = CreatWWW(url, method_, form_post, dic_headers);
        yield return www;

        Debug.Log(www.text);

        if (ConnValidate.IsValidate(www))
        {
            var _data = JsonMapper.ToObject<OnGetQuDaoErWeiMaDataBack>(www.text);

            action(_data);
        }
        else
        {
            action(default);
        }
    }

    /// <summary>
    /// 邀请码兑换为渠道代码
    /// </summary>
	public IEnumerator YaoQingMaHuanQuDaoMa(string cdKey, Action<OnGetQuDaoErWeiMaDataBack> action)
    {
        // Exchanges an invite code for channel data. appname is fixed, and both values are sent in
        // the query and the form.
        string url = VELDELIX_NetURL_USER.V_QuDao_ErWeiMaHuoQu_By_YaoQingMa;

        WWWForm form_post = null;

        form_post = new WWWForm();

        url += "?code=" + cdKey + "&appname=testAPP";
        form_post.AddField("code", cdKey);
        form_post.AddField("appname", "testAPP");

        UnityWebRequest m_request = UnityWebRequest.Post(url, form_post);
        yield return m_request.SendWebRequest();

        Debug.Log(m_request.downloadHandler.text);

        // Network success and HTTP 200 are required together, and the reply's code is not checked.
        // Any other outcome delivers default.
        if (!m_request.isNetworkError && m_request.responseCode == 200L)
        {
            var _data = JsonMapper.ToObject<OnGetQuDaoErWeiMaDataBack>(m_request.downloadHandler.text);

            action(_data);
        }
        else
        {
            action(default);
        }

    }

    #endregion

    #region 介绍、视频、平台币、渠道

    /// <summary>
    /// 获取产品展示图视频列表
    /// </summary>
    /// <param name="accessToken">必填，身份识别码</param>
    /// <param name="user_id">必填，用户id</param>
    /// <param name="action">回调</param>
	public IEnumerator OnVip1DownTuJiShiPin(string accessToken, string user_id, string id, string category, string status, Action<OnVip1DownDataBack> action)
    {
        // Fetches showcase images and video for a product. channel is fixed to vip1day, while
        // status and category come from the caller.
        string url = VELDELIX_NetURL_USER.V_ShowGetShiPin;

        WWWForm form_post = null;
        string method_ = Method.POST.ToString();

        form_post = new WWWForm();

        url += "?accessToken=" + accessToken + "&user_id=" + user_id + "&channel=vip1day" + "&id=" + id + "&category=" + category +"&status=" + status;
        form_post.AddField("accessToken", accessToken);
        form_post.AddField("channel", "vip1day");
        form_post.AddField("id", id);
        form_post.AddField("status", status);
        form_post.AddField("user_id", user_id);
        form_post.AddField("category", category);

        WWW www = CreatWWW(url, method_, form_post, null);
        yield return www;

        Debug.Log(www.text);

        if (ConnValidate.IsValidate(www))
        {
            var _data = JsonMapper.ToObject<OnVip1DownDataBack>(www.text);

            action(_data);
        }
        else
        {
            action(default);
        }
    }

    /// <summary>
    /// 获取消息列表
    /// </summary>
    /// <param name="page">可选，页码</param>
    /// <param name="is_vip">可选，是否是vip会员：0不是 1是</param>
    /// <param name="action">回调</param>
    public IEnumerator GetXiaoXiLieBiao(string page, string is_vip, Action<OnXiaoXiLieBiaoDataBack> action)
    {
        string url = VELDELIX_NetURL_TONGYONG.RNotice_XiaoxiLieBiao;

        url += "?page=" + page + "&is_vip=" + is_vip;

        Debug.Log(url);

        // The null method makes CreatWWW issue a GET, so page and is_vip travel only in the query
        // string.
        WWW www = CreatWWW(url, null, null, null);
        yield return www;

        if (ConnValidate.IsValidate(www))
        {
            var _data = JsonMapper.ToObject<OnXiaoXiLieBiaoDataBack>(www.text);

            action(_data);
        }
        else
        {
            action(default);
        }
    }

    /// <summary>
    /// 获取产品介绍
    /// </summary>
    /// <param name="name">必填，介绍标识码</param>
    /// <param name="action">回调</param>
    public IEnumerator GetAItem(string name, Action<OnGetAItemDataBack> action)
    {
        // Looks up an introduction by its name key and returns OnGetAItemDataBack, or default.
        string url = VELDELIX_NetURL_USER.V_AItem;
        WWWForm form_post = null;
        string method_ = Method.POST.ToString();

        form_post = new WWWForm();
        url += "?name=" + name;
        form_post.AddField("name", name);

        WWW www = CreatWWW(url, method_, form_post, null);
        yield return www;

        Debug.Log(www.text);

        if (ConnValidate.IsValidate(www))
        {
            var _data = JsonMapper.ToObject<OnGetAItemDataBack>(www.text);

            action(_data);
        }
        else
        {
            action(default);
        }
    }

    #endregion

    #region 优惠券

    /// <summary>
    /// 获取所有优惠券表
    /// </summary>
    /// <param name="type">可选，类型（REN_MIN_BI人民币，平台币）</param>
    /// <param name="action">回调</param>
    public IEnumerator YouHuiQuanList(Action<OnGetYouHuiQuanListDataBack> action, string type=null)
    {
        string url = "http://test.backend.example/api/coupon/list";

        WWW www;

        // A null type sends a plain GET with no parameters. Any type, even "", switches to a POST
        // that carries it.
        if (type==null)
        {
            www = CreatWWW(url, null, null, null);
        }
        else
        {
            WWWForm form_post = null;
            string method_ = Method.POST.ToString();

            form_post = new WWWForm();

            url += "?type=" + type;
            form_post.AddField("type", type);

            www = CreatWWW(url, method_, form_post, null);
        }

        

        yield return www;

        Debug.Log(www.text);

        if (ConnValidate.IsValidate(www))
        {
            var _data = JsonMapper.ToObject<OnGetYouHuiQuanListDataBack>(www.text);

            action(_data);
        }
        else
        {
            action(default);
        }
    }

    /// <summary>
    /// 领取优惠券
    /// </summary>
    /// <param name="coupon_id">必填,优惠券id</param>
    /// <param name="user_id">必填,用户id</param>
    /// <param name="action">回调</param>
    public IEnumerator LingQuYouHuiQuan(string coupon_id, string user_id, Action<string> action)
    {
        // Claims a coupon for a user. The raw body goes to the callback on success and null on
        // failure.
        string url = "http://test.backend.example/api/coupon/get";

        WWWForm form_post = null;
        string method_ = Method.POST.ToString();

        form_post = new WWWForm();

        url += "?coupon_id=" + coupon_id + "&user_id=" + user_id;
        form_post.AddField("coupon_id", coupon_id);
        form_post.AddField("user_id", user_id);

        WWW www = CreatWWW(url, method_, form_post, null);
        yield return www;

        Debug.Log(www.text);

        if (ConnValidate.IsValidate(www))
        {
            action(www.text);
        }
        else
        {
            action(null);
        }
    }

    /// <summary>
    /// 用户优惠券列表
    /// </summary>
    /// <param name="user_id">必填，用户id</param>
    /// <param name="type">可选，类型（REN_MIN_BI人民币，平台币）</param>
    /// <param name="action">回调</param>
    public IEnumerator UserYouHuiQuanList(string user_id,Action<OnGetYouHuiQuanListDataBack> action, string type = null)
    {
        string url = "http://test.backend.example/api/coupon/own";
        WWW www;

        // Both branches POST with user_id; they differ only in whether a type field is added.
        if (type != null)
        {
            WWWForm form_post = null;
            string method_ = Method.POST.ToString();

            form_post = new WWWForm();

            url += "?user_id=" + user_id+ "&type=" + type;
            form_post.AddField("user_id", user_id);
            form_post.AddField("type", type);

            www = CreatWWW(url, method_, form_post, null);
        }
        else
        {
            WWWForm form_post = null;
            string method_ = Method.POST.ToString();

            form_post = new WWWForm();

            url += "?user_id=" + user_id;
            form_post.AddField("user_id", user_id);

            www = CreatWWW(url, method_, form_post, null);
        }

        yield return www;

        Debug.Log(www.text);

        if (ConnValidate.IsValidate(www))
        {
            var _data = JsonMapper.ToObject<OnGetYouHuiQuanListDataBack>(www.text);

            action(_data);
        }
        else
        {
            action(default);
        }
    }

    #endregion

    /// <summary>
    /// 过期后新消息提醒
    /// </summary>
    /// <param name="user_id">必填，用户id</param>
    /// <param name="action">回调</param>
	public IEnumerator HuiYuanXuFeiTanChuang(string user_id, Action<List<OnXiaoXiLieBiaoData>> action)
    {
        // Fetches expiry notices. Parsing matches ShowNotice but skips image and gan_sha, so those
        // fields stay unset on these entries.
        string url = "http://test.backend.example/api/expire_notice";
        WWWForm form_post = null;
        string method = Method.POST.ToString();
        url += "?user_id=" + user_id;

        form_post = new WWWForm();
        form_post.AddField("user_id",user_id);

        WWW www = CreatWWW(url, method, form_post, null);
        yield return www;

        Debug.Log(www.text);

        // Same three outcomes as ShowNotice: a list on code "200", no callback on another code,
        // and null on a failed request.
        if (ConnValidate.IsValidate(www))
        {
            string getCode = JsonMapper.ToObject(www.text)["code"].ToString();
            if (getCode == "200")
            {
                List<OnXiaoXiLieBiaoData> list_data = new List<OnXiaoXiLieBiaoData>();
                for (int i = 0; i < JsonMapper.ToObject(www.text)["data"].Count; i++)
                {
                    OnXiaoXiLieBiaoData data = new OnXiaoXiLieBiaoData
                    {
                        id = int.Parse(JsonMapper.ToObject(www.text)["data"][i]["id"].ToString()),
                        title = JsonMapper.ToObject(www.text)["data"][i]["title"].ToString(),
                        content = JsonMapper.ToObject(www.text)["data"][i]["content"].ToString(),
                        type = int.Parse(JsonMapper.ToObject(www.text)["data"][i]["type"].ToString()),
                        type_name = JsonMapper.ToObject(www.text)["data"][i]["type_name"].ToString(),
                        create_time = JsonMapper.ToObject(www.text)["data"][i]["create_time"].ToString(),
                        category = JsonMapper.ToObject(www.text)["data"][i]["category"].ToString(),
                    };

                    list_data.Add(data);
                }

                action(list_data);
            }
        }
        else
        {
            action(null);
        }
    }

    #region 商品上传和修改

    /// <summary>
    /// 过去所有关键词（尝试放在修改和上传商品前面，另外推测应该是根据第一步result第三个数据选择显示0专属专用的文字）
    /// </summary>
    /// <param name="action">回调</param>
    public IEnumerator GetGuanJianCi(Action<OnGuanJianCi> action)
    {
        // Posts an empty form to fetch all keywords as OnGuanJianCi, or default.
        string url = "http://test.backend.example/api/getkeywords";
        WWWForm form_post = null;
        string method_ = Method.POST.ToString();

        form_post = new WWWForm();

        WWW www = CreatWWW(url, method_, form_post, null);
        yield return www;

        if (ConnValidate.IsValidate(www))
        {
            var _data = JsonMapper.ToObject<OnGuanJianCi>(www.text);

            action(_data);
        }
        else
        {
            action(default);
        }
    }

    /// <summary>
    /// 商品上传或修改
    /// </summary>
    public IEnumerator ShangChuanHeXiuGai(string accessToken, DescriptionOfAProduct product, Action<OneUpBack> action)
    {
        // Handles both adding and editing a product. The mode comes from whether product.productId
        // is set, and product.id is overwritten as a flag: 0 for add, 1 for edit. The caller's
        // product object is therefore changed by this call.
        string url = "http://test.backend.example/api/product/add";

        string method_ = Method.POST.ToString();

        Dictionary<string, string> dic_headers = null;
        WWWForm form_post = new WWWForm();


        product.id = 0;

        if (product.productId != null) product.id = 1;
        
        // In edit mode the endpoint switches to product/edit and productId is sent as "id". It is
        // sent again as "product_id" below, in both the query and the form.
        if (product.id == 1)//修改
        {
            url = "http://test.backend.example/api/product/edit";
            form_post.AddField("id", product.productId);
        }


        // The query string carries only part of the fields. category, Product_people, load_price,
        // image and the four lists are sent in the form body alone.
        url += "?accessToken=" + accessToken 
             + "&cid=" + product.cid+ "&name=" + product.name + "&content=" + product.content + "&logo=" + product.logo + "&style=" + product.style
            + "&asset_name=" + product.asset_name + "&yushou=" + product.yushou + "&yushou_price=" + product.yushou_price + "&price=" + product.price
            + "&protuct_sur=" + product.protuct_sur + "&color=" + product.color + "&choice=" + product.choice
            + "&personal=" + product.personal + "&specialFor=" + product.specialFor;

        if(product.id==1) url += "&product_id=" + product.productId;

        form_post.AddField("accessToken", accessToken);
        // Null text fields become "", so every form field is always present. choice is added
        // without a fallback.
        form_post.AddField("cid", product.cid ?? "");
        form_post.AddField("name", product.name ?? "");
        form_post.AddField("content", product.content ?? "");
        form_post.AddField("logo", product.logo ?? "");
        form_post.AddField("style", product.style ?? "");
        form_post.AddField("asset_name", product.asset_name ?? "");
        form_post.AddField("yushou", product.yushou ?? "");
        form_post.AddField("yushou_price", product.yushou_price ?? "");
        form_post.AddField("price", product.price ?? "");
        form_post.AddField("protuct_sur", product.protuct_sur ?? "");
        form_post.AddField("color", product.color ?? "");
        form_post.AddField("choice", product.choice);
        form_post.AddField("personal", product.personal ?? "");
        form_post.AddField("specialFor", product.specialFor ?? "");
        form_post.AddField("category", product.category ?? "");
        form_post.AddField("Product_people", product.Product_people ?? "");
        form_post.AddField("load_price", product.load_price ?? "");
        form_post.AddField("image", product.image ?? "");
        // List fields are joined with commas, and a null list becomes "". Example: images
        // ["a.jpg","b.jpg"] is sent as "a.jpg,b.jpg".
        form_post.AddField("images", string.Join(",", product.images ?? new List<string>()));
        form_post.AddField("video", string.Join(",", product.video ?? new List<string>()));
        form_post.AddField("file_url", string.Join(",", product.file_url ?? new List<string>()));
        form_post.AddField("mp3_url", string.Join(",", product.mp3_url ?? new List<string>()));

        if (product.id == 1)
        {
            form_post.AddField("product_id", product.productId);
        }

        if (form_post != null)
        {
            Dictionary<string, string> headers_formpost = form_post.headers;
            dic_headers = ((dic_headers == null) ? headers_formpost : HttpSuper.CombineHeaders(dic_headers, headers_formpost));
        }

        WWW www = CreatWWW(url, method_, form_post, dic_headers);
        yield return www;

        Debug.Log(www.text);

        if (ConnValidate.IsValidate(www))
        {
            var _data = JsonMapper.ToObject<OneUpBack>(www.text);

            action(_data);
        }
        else
        {
            action(default);
        }
    }

    /// <summary>
    /// 删除上传产品
    /// </summary>
    /// <param name="accessToken">必填，身份识别码</param>
    /// <param name="product_id">必填，产品id</param>
    /// <param name="action">回调</param>
    public IEnumerator ShanChuShangChuanChanPin(string accessToken, string product_id,Action action)
    {
        // Deletes an uploaded product. product_id appears in both the URL and the form, while
        // accessToken travels only in the form.
        string url = "http://test.backend.example/api/product/del";
        Dictionary<string, string> dic_headers = null;
        WWWForm form_post = null;
        string method = Method.POST.ToString();
        form_post = new WWWForm();

        url += "?product_id=" + product_id;
        form_post.AddField("accessToken", accessToken);
        form_post.AddField("product_id", product_id);

        if (form_post != null)
        {
            Dictionary<string, string> headers_formpost = form_post.headers;
            dic_headers = ((dic_headers == null) ? headers_formpost : HttpSuper.CombineHeaders(dic_headers, headers_formpost));
        }

        WWW www = CreatWWW(url, method, form_post, dic_headers);
        yield return www;

        // action runs only for a valid reply with code "200"; failures produce no callback.
        if (ConnValidate.IsValidate(www))
        {
            string getCode = JsonMapper.ToObject(www.text)["code"].ToString();

            if (getCode == "200")
            {
                action();
            }
        }
    }

    /// <summary>
    /// 商品上传物料修改
    /// </summary>
    /// <param name="accessToken">必填，身份识别码</param>
    /// <param name="name">名称（如精装简欧、地花）</param>
    /// <param name="url">模型是3dmax，地纹是jpg，灯光是 灯光url，装饰画是jpg，隔断格栅是3dmax_url，三维插件是3dmax_url</param>
    /// <param name="type">type：multi_materials多物料上传，一回多，unity_3d物料上传Unity（包括所有物料），infiltrate渗透图，multi_history_image上传图片，diqiu地球</param>
    /// <param name="product_id">必填，产品id</param>
    /// <param name="vid">模型必须，其它空值，模型类型id。渗透图单独有个0</param>
    public IEnumerator ShangChuanWuLiaoDengDeng(string accessToken, string name, string url, string type, string product_id, string vid)
    {
        // The request address is held in urlPost because the parameter url is the material's file
        // address being registered. A null vid is sent as "" in the form.
        string urlPost = "http://test.backend.example/api/material/add";
        Dictionary<string, string> dic_headers = null;
        WWWForm form_post = null;
        string method = Method.POST.ToString();
        form_post = new WWWForm();

        urlPost += "?accessToken=" + accessToken + "&name=" + name + "&url=" + url + "&type=" + type + "&product_id=" + product_id + "&vid=" + vid;

        form_post.AddField("accessToken", accessToken);
        form_post.AddField("name", name);
        form_post.AddField("url", url);
        form_post.AddField("type", type);
        form_post.AddField("vid", vid ?? "");
        form_post.AddField("product_id", product_id);
        
        if (form_post != null)
        {
            Dictionary<string, string> headers_formpost = form_post.headers;
            dic_headers = ((dic_headers == null) ? headers_formpost : HttpSuper.CombineHeaders(dic_headers, headers_formpost));
        }

        WWW www = CreatWWW(urlPost, method, form_post, dic_headers);
        yield return www;

        Debug.Log(www.text);

        // There is no callback; the outcome is only logged, so callers cannot wait on it.
        if (ConnValidate.IsValidate(www))
        {
            //产品代吗产品id产品名称和产品物料ID
            Debug.Log(www.text);
        }
    }

    /// <summary>
    /// 删除万里骨胎膜
    /// </summary>
    /// <param name="accessToken">必填，身份识别码</param>
    /// <param name="vid">删除物料的id，手机端用vid删除</param>
    /// <param name="action">回调</param>
    public IEnumerator ShanChuWuLiaoDengDeng(string accessToken, string vid, Action<string> action)
    {
        // Removes a material by vid. The raw body is passed on a valid reply, and nothing happens
        // on failure.
        string url = "http://test.backend.example/api/material/remove";
        Dictionary<string, string> dic_headers = null;
        WWWForm form_post = null;
        string method = Method.POST.ToString();
        form_post = new WWWForm();

        url += "?accessToken=" + accessToken + "&vid=" + vid;

        form_post.AddField("accessToken", accessToken);
        form_post.AddField("vid", vid);

        if (form_post != null)
        {
            Dictionary<string, string> headers_formpost = form_post.headers;
            dic_headers = ((dic_headers == null) ? headers_formpost : HttpSuper.CombineHeaders(dic_headers, headers_formpost));
        }

        WWW www = CreatWWW(url, method, form_post, dic_headers);
        yield return www;

        if (ConnValidate.IsValidate(www))
        {
            action(www.text);
        }
    }

    /// <summary>
    /// 产品是否公开显示或不显示
    /// </summary>
    /// <param name="accessToken">必填，身份识别码</param>
    /// <param name="product_id">必填，产品id</param>
    /// <param name="status">必填, 公开显示（1显示）或不公开（0不显示）</param>
    /// <param name="action">回调</param>
    public IEnumerator YinCangXianShi(string accessToken, string product_id, string status, Action action)
    {
        // Sets a product's public status, 1 to show and 0 to hide per the doc; action runs only on
        // code "200".
        string url = "http://test.backend.example/api/product/status";
        Dictionary<string, string> dic_headers = null;
        WWWForm form_post = null;
        string method = Method.POST.ToString();
        form_post = new WWWForm();

        url += "?accessToken=" + accessToken + "&product_id=" + product_id+"&status=" + status;

        form_post.AddField("accessToken", accessToken);
        form_post.AddField("product_id", product_id);
        form_post.AddField("status", status);

        if (form_post != null)
        {
            Dictionary<string, string> headers_formpost = form_post.headers;
            dic_headers = ((dic_headers == null) ? headers_formpost : HttpSuper.CombineHeaders(dic_headers, headers_formpost));
        }

        WWW www = CreatWWW(url, method, form_post, dic_headers);
        yield return www;

        Debug.Log(www.text);

        if (ConnValidate.IsValidate(www))
        {
            string getCode = JsonMapper.ToObject(www.text)["code"].ToString();

            if (getCode == "200")
            {
                action();
            }
        }
    }

    #endregion

    #region 超级VIP



    /// <summary>
    /// 超级会员使用次数
    /// </summary>
    /// <param name="accessToken">必填，身份识别码</param>
    /// <param name="id">必填，素材id</param>
    /// <param name="action">回调</param>
    public IEnumerator OnChaoJiVipShiGong(string accessToken, string id, Action action)
    {
        // The material id is sent under the name "serial". action runs only when the network
        // succeeded, the HTTP status is 200 and code is "200".
        string url = VELDELIX_NetURL_USER.V_ChaoJiVipShiGong;

        WWWForm form_post = null;

        form_post = new WWWForm();

        url += "?serial=" + id + "&accessToken=" + accessToken;

        form_post.AddField("serial", id);
        form_post.AddField("accessToken", accessToken);

        UnityWebRequest m_request = UnityWebRequest.Post(url, form_post);
        yield return m_request.SendWebRequest();

        if (!m_request.isNetworkError && m_request.responseCode == 200L)
        {
            string getCode = JsonMapper.ToObject(m_request.downloadHandler.text)["code"].ToString();
            if (getCode == "200")
            {
                action();
            }
        }
    }

    /// <summary>
    /// 获取超级VIP列表详情
    /// </summary>
    /// <param name="accessToken">必填，身份识别码</param>
    /// <param name="id">必填，素材id</param>
    /// <param name="action">回调</param>
    public IEnumerator OnChaoJiVipShiGongJiLu(string accessToken, string id, Action<List<OnXiaZaiJiLuData>> action)
    {
        // Fetches a super-VIP usage record; id is again sent as "serial".
        string url = VELDELIX_NetURL_USER.V_ChaoJiVipJiLu;

        WWWForm form_post = null;

        form_post = new WWWForm();

        url += "?serial=" + id + "&accessToken=" + accessToken;

        form_post.AddField("serial", id);
        form_post.AddField("accessToken", accessToken);

        UnityWebRequest m_request = UnityWebRequest.Post(url, form_post);
        yield return m_request.SendWebRequest();

        Debug.Log(m_request.downloadHandler.text);

        if (!m_request.isNetworkError && m_request.responseCode == 200L)
        {
            // data is read as one object rather than an array. Count is then its number of
            // members, so any non-empty object passes, and the result is always a one-element
            // list.
            if (JsonMapper.ToObject(m_request.downloadHandler.text)["data"].Count>0)
            {
                List<OnXiaZaiJiLuData> list_data = new List<OnXiaZaiJiLuData>();
                {

                    // expiretime is derived from createtime plus 86400, not read from the reply.
                    // Example: createtime 1000 gives expiretime 87400.
                    OnXiaZaiJiLuData data = new OnXiaZaiJiLuData
                    {
                        product_uid = JsonMapper.ToObject(m_request.downloadHandler.text)["data"]["product_uid"].ToString(),
                        name = JsonMapper.ToObject(m_request.downloadHandler.text)["data"]["name"].ToString(),
                        logo = JsonMapper.ToObject(m_request.downloadHandler.text)["data"]["logo"].ToString(),
                        createtime = long.Parse(JsonMapper.ToObject(m_request.downloadHandler.text)["data"]["createtime"].ToString()),
                        expiretime = long.Parse(JsonMapper.ToObject(m_request.downloadHandler.text)["data"]["createtime"].ToString())+86400,
                    };

                    list_data.Add(data);
                    
                }

                action(list_data);

            }
        }
    }

    #endregion

    /// <summary>
    /// 登陆限制页数
    /// </summary>
    public IEnumerator LoginCiShuXianZhiYeShu(string accessToken,Action<LoginTimesBackData> action)
    {
        // On HTTP 200 the whole body becomes LoginTimesBackData with no code check; other statuses
        // end silently.
        string url = VELDELIX_NetURL_USER.V_ChannelJieChuXIanZhi;

        WWWForm form_post = null;

        form_post = new WWWForm();

        url += "?accessToken=" + accessToken;

        form_post.AddField("accessToken", accessToken);

        UnityWebRequest m_request = UnityWebRequest.Post(url, form_post);
        yield return m_request.SendWebRequest();

        if (!m_request.isNetworkError)
        {
            if (m_request.responseCode == 200L)
            {
                var _data = JsonMapper.ToObject<LoginTimesBackData>(m_request.downloadHandler.text);

                action(_data);
            }

            yield break;
        }

        Debug.Log("错误！ ：" + m_request.error);
    }

    #region 邀请人列表

    /// <summary>
    /// 邀请人是否弹出面板判断
    /// </summary>
    public IEnumerator IsTanChuangYaoQing(string accessToken, Action<string> action)
    {
        // On code "200", the callback gets data[0].invite_mobile, so the reply must hold at least
        // one entry. Other outcomes produce no callback.
        string url = VELDELIX_NetURL_USER.V_IsTanChuangYaoQing;

        WWWForm form_post = null;

        form_post = new WWWForm();

        url += "?accessToken=" + accessToken;

        form_post.AddField("accessToken", accessToken);

        UnityWebRequest m_request = UnityWebRequest.Post(url, form_post);
        yield return m_request.SendWebRequest();

        if (!m_request.isNetworkError)
        {
            if (m_request.responseCode == 200L)
            {

                if (JsonMapper.ToObject(m_request.downloadHandler.text)["code"].ToString() == "200")
                {
                    action(JsonMapper.ToObject(m_request.downloadHandler.text)["data"][0]["invite_mobile"].ToString());
                }
            }

            yield break;
        }

        Debug.Log("错误！ ：" + m_request.error);
    }

    /// <summary>
    /// 个人所邀请的绑定用户
    /// </summary>
    public IEnumerator MyYaoQingMingDan(string accessToken, Action<OnYaoQingMingDanDataBack> action)
    {
        // Fetches the users this account invited. A failed network request or any non-200 status
        // delivers default.
        string url = VELDELIX_NetURL_USER.V_MyYaoQingMingDan;

        WWWForm form_post = null;

        form_post = new WWWForm();

        url += "?accessToken=" + accessToken;

        form_post.AddField("accessToken", accessToken);

        UnityWebRequest m_request = UnityWebRequest.Post(url, form_post);
        yield return m_request.SendWebRequest();

        Debug.Log(m_request.downloadHandler.text);

        if (!m_request.isNetworkError && m_request.responseCode == 200L)
        {
            var _data = JsonMapper.ToObject<OnYaoQingMingDanDataBack>(m_request.downloadHandler.text);

            action(_data);
        }
        else
        {
            action(default);
        }
    }

    #endregion

    /// <summary>
    /// 平台币
    /// </summary>
    /// <param name="accessToken">必填，身份识别码</param>
    /// <param name="user_id">必填，用户id</param>
    /// <param name="action">回调</param>
	public IEnumerator ZaltaDorBiLieBiao(string accessToken,string user_id, Action<OnZaltaDorBiListDataBack> action)
    {
        // Lists platform-currency entries. HTTP 200 delivers the parsed body without a code check,
        // and a network error is only logged.
        string url = "http://test.backend.example/api/user/currency_list";

        WWWForm form_post = null;

        form_post = new WWWForm();

        url += "?accessToken=" + accessToken + "&user_id=" + user_id;
        form_post.AddField("accessToken", accessToken);
        form_post.AddField("user_id", user_id);

        UnityWebRequest m_request = UnityWebRequest.Post(url, form_post);
        yield return m_request.SendWebRequest();

        if (!m_request.isNetworkError)
        {
            if (m_request.responseCode == 200L)
            {
                var _data = JsonMapper.ToObject<OnZaltaDorBiListDataBack>(m_request.downloadHandler.text);

                action(_data);
            }

            yield break;
        }

        Debug.Log("错误！ ：" + m_request.error);
    }

    /// <summary>
    /// 充值平台币
    /// </summary>
    /// <param name="accessToken">必填，身份识别码</param>
    /// <param name="user_id">必填，用户id</param>
    /// <param name="method">设备端：pc|wap</param>
    /// <param name="id">数据id(becharge_list.id)</param>
    /// <param name="channel">渠道，传下游中的一种：alipay|wechat|faceCode</param>
    /// <param name="action">回调</param>
	public IEnumerator ZaltaDorBiChongZhi(string accessToken, string user_id, string method , string id , string channel, Action<OneFaQiZiFuData> action)
    {
        // Platform-currency recharge. method is the device type, method_ is the HTTP verb, and the
        // result is OneFaQiZiFuData, or default.
        string url = "http://test.backend.example/api/currencypay";

        WWWForm form_post = null;
        string method_ = Method.POST.ToString();

        form_post = new WWWForm();

        url += "?accessToken=" + accessToken + "&user_id=" + user_id + "&method=" + method + "&id=" + id + "&channel=" + channel;
        form_post.AddField("accessToken", accessToken);
        form_post.AddField("user_id", user_id);
        form_post.AddField("method", method);
        form_post.AddField("id", id);
        form_post.AddField("channel", channel);

        WWW www = CreatWWW(url, method_, form_post, null);
        yield return www;

        Debug.Log(www.text);

        if (ConnValidate.IsValidate(www))
        {
            var _data = JsonMapper.ToObject<OneFaQiZiFuData>(www.text);

            action(_data);
        }
        else
        {
            action(default);
        }
    }

    /// <summary>
    /// 渠道每日打包提示
    /// </summary>
    /// <param name="accessToken">必填，身份识别码</param>
    /// <param name="user_id">必填，用户id</param>
    /// <param name="id">必填，产品id</param>
    /// <param name="action">回调</param>
	public IEnumerator OnSheJiTuKuXiaZaiCiShu(string accessToken, string user_id, string id, Action<OnVip1DownDataBack> action)
    {
        // Fetches the daily channel packaging notice as OnVip1DownDataBack, or default on failure.
        string url = VELDELIX_NetURL_USER.V_JinRishengcahngTuTiShi;

        WWWForm form_post = null;
        string method_ = Method.POST.ToString();

        form_post = new WWWForm();

        url += "?accessToken=" + accessToken + "&user_id=" + user_id + "&id=" + id;
        form_post.AddField("accessToken", accessToken);
        form_post.AddField("user_id", user_id);
        form_post.AddField("id", id);

        WWW www = CreatWWW(url, method_, form_post, null);
        yield return www;

        Debug.Log("渠道："+www.text);
        

        if (ConnValidate.IsValidate(www))
        {
            var _data = JsonMapper.ToObject<OnVip1DownDataBack>(www.text);

            action(_data);
        }
        else
        {
            action(default);
        }
    }


    /// <summary>
    /// 设计图库下载
    /// </summary>
    /// <param name="accessToken">必填，身份识别码</param>
    /// <param name="user_id">必填，用户id</param>
    /// <param name="id">必填，产品id</param>
    /// <param name="channel">必填，在以下四个里选两个：dordano|vip1day|vip12week|vip13month|vip14year</param>
	public IEnumerator OnSheJiTuKuXiaZaiCiShuJiLu(string accessToken, string user_id, string id,string channel, Action action)
    {
        // Records a design-library download against a channel; action runs only on code "200".
        string url = VELDELIX_NetURL_TONGYONG.R_JinRishengcahngTuJiLvXiaZaiCiShu;

        WWWForm form_post = null;
        string method_ = Method.POST.ToString();

        form_post = new WWWForm();

        url += "?accessToken=" + accessToken + "&user_id=" + user_id + "&id=" + id + "&channel=" + channel;
        form_post.AddField("accessToken", accessToken);
        form_post.AddField("user_id", user_id);
        form_post.AddField("id", id);
        form_post.AddField("channel", channel);

        WWW www = CreatWWW(url, method_, form_post, null);
        yield return www;

        Debug.Log(www.text);

        if (ConnValidate.IsValidate(www))
        {
            string getCode = JsonMapper.ToObject(www.text)["code"].ToString();
            if (getCode=="200")
            {
                action();
            }
        }
    }

    #region DADA视频代码

    /// <summary>
    /// 直接获取扫款货号物料集
    /// </summary>
    /// <param name="one">必填(写着最低级)1=物料，2=自控产品，3=功能组件</param>
    /// <param name="two">必填(写着最低级)0=材质(自控材质)；1=灯(自控反射材质方便做移动)；2=家具(普通模型)；3=物料(所有图片)；4=自控产品(普通模型)；5=功能组件(普通模型)；6=铝单板(floor板)；
    /// </param>
    /// <param name="name">可选，名字（如所有墙纸AReTuWall1_2）</param>
    /// <param name="action">回调</param>
    public IEnumerator GetMoXingLieBiaoFileName(int one, int two, string name, Action<List<OneChanPin>> action)
    {
        // one and two are ints. The query string formats them as decimal text, and the form takes
        // them through WWWForm's int overload. A null name becomes "".
        string url = "http://test.backend.example/api/copys";

        WWWForm form_post = null;

        form_post = new WWWForm();

        url += "?one=" + one + "&two=" + two + "&name=" + name;
        form_post.AddField("one", one);
        form_post.AddField("two", two);
        form_post.AddField("name", name ?? "");

        Debug.Log(url);

        UnityWebRequest m_request = UnityWebRequest.Post(url, form_post);

        yield return m_request.SendWebRequest();

        Debug.Log(m_request.downloadHandler.text);

        // HTTP 200 sends the body through Analysis.GetPropList with no code check. Other statuses
        // end silently, and network errors are logged.
        if(!m_request.isNetworkError)
        {
            if(m_request.responseCode==200L)
            {
                List<OneChanPin> list_data= Analysis.GetPropList<OneChanPin>(m_request.downloadHandler.text);
                action(list_data);
            }

            yield break;
        }
        
        Debug.Log("错误！ ：" + m_request.error);
        
    }

    /// <param name="name">必填，名字</param>
    /// <param name="type">必填，1=材质，2=家具/物料，3=功能组件，4=裁剪素材，5=360全景，6=反射材质，7=自动替换模型</param>
    /// <param name="action">回调</param>
    public IEnumerator GetMoXingLieBiaoByFileName(string name, string type, Action<OneChanPin> action)
    {

        // Looks up one material by name and type and passes only the first element of the parsed
        // list.
        string url = "http://test.backend.example/api/materials/name";

        WWWForm form_post = null;

        form_post = new WWWForm();

        url += "?name=" + name + "&type=" + type;
        form_post.AddField("name", name ?? "");
        form_post.AddField("type", type);

        Debug.Log(name + "\n" + url);

        UnityWebRequest m_request = UnityWebRequest.Post(url, form_post);

        yield return m_request.SendWebRequest();

        if (!m_request.isNetworkError)
        {
            // list_data[0] needs at least one entry. With an empty list the indexer throws
            // ArgumentOutOfRangeException and no callback runs. A network error ends silently
            // here, with no log.
            if (m_request.responseCode == 200L)
            {
                List<OneChanPin> list_data = Analysis.GetPropList<OneChanPin>(m_request.downloadHandler.text);
                action(list_data[0]);
            }
        }
    }

    /// <summary>
    /// 获取产品
    /// </summary>
    public IEnumerator GetOneGetDatsIds(Action<JsonData> action)
    {
        // Posts an empty form and hands the whole parsed reply to the caller as raw JsonData.
        string url = "http://test.backend.example/api/product/getDatsIds";

        WWWForm form_post = null;

        form_post = new WWWForm();

        Debug.Log(url);

        UnityWebRequest m_request = UnityWebRequest.Post(url, form_post);

        yield return m_request.SendWebRequest();

        if (!m_request.isNetworkError)
        {
            if (m_request.responseCode == 200L)
            {
                action(JsonMapper.ToObject(m_request.downloadHandler.text));
            }

            yield break;
        }

        Debug.Log("错误！ ：" + m_request.error);

    }


    #endregion

    #region 方面的

    /// <param name="_name">名字</param>
    /// <param name="callback">返回的url</param>
    public IEnumerator GetAnotherNotice(string _name,Action<string> callback)
    {
        // Sends a code under the name "code". When the reply's code is "200", its data field, read
        // as text, is returned as a URL.
        string _url = "http://test.backend.example/api/product/code";
        WWWForm form_post = null;
        _url += "?code=" + _name;

        form_post = new WWWForm();
        form_post.AddField("code", _name);

        UnityWebRequest m_request = UnityWebRequest.Post(_url, form_post);
        yield return m_request.SendWebRequest();

        if (!m_request.isNetworkError)
        {
            if (m_request.responseCode == 200L)
            {
                //器材添加的url
                if (JsonMapper.ToObject(m_request.downloadHandler.text)["code"].ToString()=="200")
                {
                    string getUrl = JsonMapper.ToObject(m_request.downloadHandler.text)["data"].ToString();
                    callback(getUrl);
                }
            }

            yield break;
        }

        Debug.Log("错误！ ：" + m_request.error);

    }


    #endregion


    /// <summary>
    /// 检查解析是否返回区别代码
    /// </summary>
    public void BackCodeParse(string code, string msg)
    {
        // The token-expired message is matched first, by exact text, so it wins even when code is
        // also "201". Both of these cases show a tip and then switch to the login view, while
        // every other code only shows msg.
        if(msg== "accessToken已过期")
        {
            CanvasShow.Instance.panelTiShi.TiShi("您的账号已在别处登陆！");

            CanvasSpaceOverlay.Instance.ToDengLu();
        }
        else if(code=="201")
        {
            CanvasShow.Instance.panelTiShi.TiShi(msg);

            CanvasSpaceOverlay.Instance.ToDengLu();
        }
        else
        {
            CanvasShow.Instance.panelTiShi.TiShi(msg);
        }
    }

	/// <summary>
	/// Turns known transport error strings into user-facing tips; UserLogin is the caller here.
	/// </summary>
	public void NetErrorParse(string error)
    {
        // Matching is exact and case-sensitive. The four server-unreachable variants share one
        // tip, and any unlisted text, including an empty string, is shown as it is.
        switch (error)
        {
            case "Couldn't resolve host name":
                CanvasShow.Instance.panelTiShi.TiShi("网络连接失败，请检查网络设置");
                break;
            case "Couldn't connect to server":
            case "Could not connect to the server.":
            case "Cannot connect to destination host":
            case "503 Service Unavailable":
                CanvasShow.Instance.panelTiShi.TiShi("无法连接到服务器，请稍后再试");
                break;
            default:
                CanvasShow.Instance.panelTiShi.TiShi(error);
                break;
        }
    }
}
