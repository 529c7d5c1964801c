/*
 * Singleton holding the logged-in user's account state. SetChannel reads the channel name from
 * channel.ini under the streaming assets path, or writes the default there on first run.
 * SetUserInfo maps server strings into the VIP enums and softwareVersion, throwing on any
 * unrecognised value. SetLoginTimesData reads vipType, so it depends on SetUserInfo having run,
 * and may open the viewing-limit panel. GetDeviceID keeps a generated GUID in data.ini so the same
 * ID is returned across launches.
 */
using UnityEngine;
using System;
using System.IO;

public class UserInfo : ASingletonObject<UserInfo>
{
    /// <summary> 渠道商 </summary>
    public string channel="示例官方";
    public string mobile;
    public string userId;
    public string psd;

    public string accessToken;
    public ThisSoftwareVersion softwareVersion;
    public VipType vipType;
    public VipTimeType vipTimeType;
    public Vip1Type vip1Type;
    public bool isXuFeiTongZhi;//续费通知
    public bool isXianZhiChaKan;//checkIsLimit

    public OneUserData userData;

    public LoginTimesData loginTimesData;

    /// <summary>
    /// Unity calls Start once, so the channel file is resolved before later frames use channel.
    /// </summary>
    public void Start()
    {
        SetChannel();
    }
    /// <summary> 设置渠道商 </summary>
    public void SetChannel()
    {
        string channelPath = ASingletonObject<AddressData>.Instance.streamingAssetsPath + "/channel.ini";
        if (File.Exists(channelPath))
        {
            channel = File.ReadAllText(channelPath);
        }
        else
        {
            File.WriteAllText(channelPath,channel);
        }
    }
    /// <summary> 设置用户信息 </summary>
    public void SetUserInfo(OneUserDataBack back)
    {
        userData = back.data;
        switch (userData.status)
        {
            case "hidden":
                vipType = VipType.普通会员;
                break;
            case "vip1":
                vipType = VipType.超级VIP;
                break;
            case "vip2":
                vipType = VipType.普通VIP;
                break;
            default:
                throw new Exception(string.Format("没见过的会员类型{0}", userData.status));
        }
        Debug.Log(string.Format("会员类型：{0}", vipType));
        // vipTimeType is left at its previous value for ordinary members or when the plan name is
        // empty.
        if (vipType!=VipType.普通会员 &&!string.IsNullOrEmpty(userData.usertime.name))
        {
            switch (userData.usertime.name)
            {
                case "vip1会员":
                case "12个月":
                    vipTimeType = VipTimeType.年会员;
                    break;
                case "月会员":
                    vipTimeType = VipTimeType.月会员;
                    break;
                default:
                    throw new Exception(string.Format("没见过的会员名称{0}", userData.usertime.name));
            }
            Debug.Log(string.Format("会员时间：{0}", vipTimeType));
        }
        switch (back.data.vip_two)
        {
            case "no":
                vip1Type = Vip1Type.None;
                break;
            case "vip11":
                vip1Type = Vip1Type.超级VIP;
                break;
            case "vip12":
                vip1Type = Vip1Type.普通会员;
                break;
            default:
                throw new Exception(string.Format("没见过的超级会员类型{0}", back.data.vip_two));
        }
        Debug.Log(string.Format("超级会员类型：{0}", vip1Type));
        // When every usertime field is at its default and usertimeAll.type is "vip1", the account
        // is treated as an expired paid one; if neither branch matches, softwareVersion keeps its
        // previous value.
        if (userData.usertime.id == 0 &&
            string.IsNullOrEmpty(userData.usertime.money) &&
            userData.usertime.time == 0 &&
            userData.usertime.loadNum == 0 &&
            userData.usertime.createtime == 0 &&
            string.IsNullOrEmpty(userData.usertime.type) &&
            string.IsNullOrEmpty(userData.usertime.name) &&
            userData.usertimeAll.type == "vip1")
        {
            softwareVersion = ThisSoftwareVersion.PayExpired;
        }
        else if (vipType == VipType.超级VIP)
        {
            softwareVersion = ThisSoftwareVersion.Pay;
        }
        Debug.Log(string.Format("软件版本：{0}", softwareVersion));
    }
    public void SetLoginTimesData(LoginTimesBackData ltbd)
    {
        loginTimesData = ltbd.data;

        // Only the two listed member types are subject to the phone login limit.
        if (vipType==VipType.普通会员|| vipType == VipType.普通VIP)
        {
            int maxTimes = loginTimesData.userLoginPhoneNumLimit;
            // Example with limit 10: 12 logins sets the limit flag and shows the used-up message.
            isXianZhiChaKan = (loginTimesData.loginnumPhone > maxTimes);
            // Abs keeps cz positive on both sides of the limit; the limited case is handled first,
            // so the later branches see only the remaining count.
            int cz = Math.Abs(loginTimesData.loginnumPhone - maxTimes) ;
            if(isXianZhiChaKan)
            {
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelXianZhiChaKan.Init("您的免费流量已经用完了!!\n系统已对您的账号做了内容\n展示限制，请尽快开通VIP\n解除限制.");
            }
            else if (cz < 3)
            {
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelXianZhiChaKan.Init("您的账号免费流量即将用完\n您还有<color='red'>"+ (cz+1) + "</color>次无限制使用\n请及时开通VIP解除限制\n获得更多权限！");

            }
            else if (cz == 4)
            {
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelXianZhiChaKan.Init("您的账号免费流量即将用完\n流量使用完毕将限制查看\n请及时开通VIP解除限制\n获得更多权限！");

            }

        }
    }
    /// <summary> 获取设备ID </summary>
    public string GetDeviceID()
    {
        string currentDeviceIDPath = string.Format("{0}/data.ini", ASingletonObject<AddressData>.Instance.streamingAssetsPath);
        string currentDeviceID;
        if (File.Exists(currentDeviceIDPath))
        {
            currentDeviceID = File.ReadAllText(currentDeviceIDPath);
        }
        else
        {
            // A new GUID is generated and written only when data.ini is absent.
            Guid guid = Guid.NewGuid();
            currentDeviceID = guid.ToString();
            File.WriteAllText(currentDeviceIDPath, currentDeviceID);
        }
        Debug.Log(string.Format("设备识别码：{0}", currentDeviceID));
        return currentDeviceID;
    }
    public string GetGongSiXinXi()
    {
        // Reads userData, so SetUserInfo must have run first; an empty company falls back to a
        // default name.
        return string.IsNullOrEmpty(userData.user_company) ? "示例婚礼策划公司":userData.user_company;
    }
    public string GetFuWuReXian()
    {
        // An empty company mobile falls back to a default hotline text.
        return string.IsNullOrEmpty(userData.user_company_mobile) ? "服务热线：13000000000" : string.Format("服务热线：{0}", userData.user_company_mobile);
    }
}
[Serializable]
public class OneUserDataUserTime
{
    public int id ;
    public string money ;
    public int time ;
    public int loadNum ;
    public int createtime ;
    public string type ;
    public string name ;
}
