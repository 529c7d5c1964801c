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

/// <summary>
/// 网络
/// </summary>
public partial class NetProbably : ASingletonObject<NetProbably>
{
    public const string fromwhere = "1";


    /// <summary>
    /// 获取验证码        isRegister=是否是账号未注册或者找回密码时触发
    /// </summary>
	public IEnumerator GetCode(string mobile,bool isRegister,Action<bool> action)
    {
        string url = "http://test.backend.example/api/verification/send";
        Dictionary<string, string> dic_headers = null;
        WWWForm form_post = null;
        string method = Method.POST.ToString();
        form_post = new WWWForm();
        url += "?mobile=" + mobile;
        form_post.AddField("mobile", mobile);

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
            Dictionary<string, string> headers_formpost = form_post.headers;
            dic_headers = ((dic_headers == null) ? headers_formpost : HttpSuper.CombineHeaders(dic_headers, headers_formpost));
        }

        WWW www = CreatWWW(url, method, form_post, dic_headers);

        yield return www;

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
        string url = "http://test.backend.example/api/user/register";
        Dictionary<string, string> dic_headers = null;
        WWWForm form_post = null;
        string method = Method.POST.ToString();
        form_post = new WWWForm();

        url += "?mobile=" + mobile;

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
            action(www.text, 0);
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
        form_post.AddField("fromwhere", "1");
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
            action(www.text);

            if (actionYaoQing!=null)
            {
                string code = JsonMapper.ToObject(www.text)["code"].ToString();
                if (code == "200")
                {
                    //判断是否弹窗邀请码
                    var www1 = CreatWWW(VELDELIX_NetURL_USER.V_QuDao_ErWeiMaHuoQu + "?appname=testAPP", method = Method.GET.ToString(), null, dic_headers);

                    Debug.Log(VELDELIX_NetURL_USER.V_QuDao_ErWeiMaHuoQu + "?appname=testAPP");

                    yield return www1;

                    if (ConnValidate.IsValidate(www1))
                    {
                        var _data = new OnGetQuDaoErWeiMaDataBack
                        {
                            _jsonData = JsonMapper.ToObject(www1.text)
                        };

                        actionYaoQing(_data);
                    }
                    else
                    {
                        actionYaoQing(null);
                    }
                }
            }

        }
        else
        {
            action("{\"code\":\"-1\"}");
        }
    }

    #endregion

    /// <summary>
    /// 找回密码
    /// </summary>
	public IEnumerator FindPwd(string mobile, string password, string password_confirm, string _code, Action<string> action)
    {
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
            action(www.text);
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
            action(www.text);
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
        
    }

    /// <summary>
    /// 显示公告
    /// </summary>
    /// <param name="user_id">必填，用户id</param>
    /// <param name="is_vip">可选，是否是vip会员：0不是 1是</param>
    /// <param name="action">回调</param>
    public IEnumerator ShowNotice(string user_id,string is_vip,Action<List<OnXiaoXiLieBiaoData>> action)
    {
        string url = VELDELIX_NetURL_TONGYONG.RNotice_GonggaoLieBiao;
        string method = Method.GET.ToString();

        url += "?user_id=" + user_id+ "&is_vip=" + is_vip;

        WWW www = CreatWWW(url, method, null, null);
        yield return www;

        Debug.Log(www.text);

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
                        id = JsonMapper.ToObject(www.text)["data"][i]["id"].ToString(),
                        title = JsonMapper.ToObject(www.text)["data"][i]["title"].ToString(),
                        content = JsonMapper.ToObject(www.text)["data"][i]["content"].ToString(),
                        type = JsonMapper.ToObject(www.text)["data"][i]["type"].ToString(),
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

    /// <summary>
    /// 不要显示
    /// </summary>
    public IEnumerator DontShowNotice(string user_id, int notice_id, Action action)
    {
        string url = VELDELIX_NetURL_TONGYONG.RNotice_BuYaoXianShiGonggao;
        WWWForm form_post = null;

        form_post = new WWWForm();
        form_post.AddField("notice_id", notice_id);
        form_post.AddField("user_id", user_id);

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

        url += "?accessToken=" + accessToken + "&category=" + category+ "&page=" + page+ "&color=" + color + "&style=" + style + "&protuct_sur=" + protuct_sur + "&price=" + price + "&name=" + name + "&choice=" + choice
            + "&personal=" + personal +"&status="+status + "&Product_people=" + Product_people;


        WWW www = CreatWWW(url, method, null, null);
        yield return www;

        if (ConnValidate.IsValidate(www))
        {
            var _data = new OnePageCatalogData
            {
                _jsonData = JsonMapper.ToObject(www.text)
            };

            int count = JsonMapper.ToObject(www.text)["data"]["data"].Count;

            action(_data, count != 0);

            if (count!=0)
            {
                if (actionIsOk!=null)actionIsOk();
            }
        }
        else
        {
            action(null, false);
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
        string url = "http://test.backend.example/api/product/show";
        string method = Method.GET.ToString();

        url += "?accessToken=" + accessToken + "&id=" + id;

        WWW www = CreatWWW(url, method,null,null);
        yield return www;

        Debug.Log(www.text);

        if (ConnValidate.IsValidate(www))
        {
            JsonData _json = JsonMapper.ToObject(www.text)["data"];

            DescriptionOfAProduct _data = new DescriptionOfAProduct
            {
                productId=_json["Product_uid"].ToString(),
                ifshoucang= _json["is_collected"].ToString()=="true",
                ifDownload= _json["yishenqing"].ToString() == "true",
                id = int.Parse(_json["id"].ToString()),
                source_type = _json["source_type"].ToString(),
                mobileest = _json["file_mb"].ToString(),
                protuct_people = _json["protuct_people"].ToString(),
                productype = _json["productype"].ToString(),
                productype_name = _json["productype_name"].ToString(),
                price =_json["yushou_price"].ToString(),
                product_sur = OneSpecificationData.OneSpecificationData_SDK(_json["protuct_sur_name"][0].ToJson()),
                color_name = "",
                name = _json["name"].ToString(),
                asset_name = _json["asset_name"].ToString(),
                style = _json["style_name"].ToString(),
                logo = _json["logo"].ToString(),
                logo_sm = _json["logo_sm"].ToString(),
                content = _json["content"].ToString(),
                file = _json["file"].ToString(),
                file_mb = _json["file_mb"].ToString(),
                user_application_id=int.Parse(_json["user_application_id"].ToString()),
                product_hot=new List<Product_Hot>(),
                collect_category_list=new List<Collect_Category_List>(),
                ifStatus= _json["status"].ToString()=="1",
            };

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
        string url = "http://test.backend.example/api/user/collect_category";
        string method = Method.GET.ToString();

        url += "?accessToken=" + accessToken + "&type=" + type;


        WWW www = CreatWWW(url, method, null, null);
        yield return www;

        

        if (ConnValidate.IsValidate(www))
        {
            List<OneShouCangItemData> list_data = new List<OneShouCangItemData>();
            for (int i = 0; i < JsonMapper.ToObject(www.text)["data"].Count; i++)
            {
                OneShouCangItemData s1 = new OneShouCangItemData
                {
                    category_name = JsonMapper.ToObject(www.text)["data"][i]["category_name"].ToString(),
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
        string url = "http://test.backend.example/api/user/collect_category_detail";
        string method = Method.GET.ToString();

        url += "?accessToken=" + accessToken + "&type=" + type + "&user_collect_id=" + user_collect_id
            + "&page=" + page;

        WWW www = CreatWWW(url, method, null, null);
        yield return www;

        Debug.Log(www.text);

        if (ConnValidate.IsValidate(www))
        {
            var _data = new OnePageCatalogData
            {
                _jsonData = JsonMapper.ToObject(www.text)
            };

            int count = JsonMapper.ToObject(www.text)["data"]["data"].Count;

            action(_data, count != 0);

            if (count != 0)
            {
                if (actionPanelShouCang != null) actionPanelShouCang();
            }
        }
    }

    #endregion
}
