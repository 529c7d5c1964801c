using System;
using UnityEngine;

[Serializable]
public class OneChanPin
{
    /// <summary>
    /// 产品id
    /// </summary>
    public int id;
    /// <summary>
    /// 一级
    /// </summary>
    public string level_one;
    /// <summary>
    /// 二级
    /// </summary>
    public string level_two;
    /// <summary>
    /// 类型
    /// </summary>
    public string type;
    /// <summary>
    /// 名称
    /// </summary>
    public string name;
    /// <summary>
    /// 图片
    /// </summary>
    public string image;
    /// <summary>
    /// dat文件
    /// </summary>
    public string dat_url;
    /// <summary>
    /// 特搜片拆分DAT地址
    /// </summary>
    public string imploded_dat;
    /// <summary>
    /// 产品备注
    /// </summary>
    [Multiline(10)]
    public string remark;
    /// <summary>
    /// 是否VIP 1 是 0 否
    /// </summary>
    public string vip;

    /// <summary>
    /// 一级描述
    /// </summary>
    public string level_one_text;

    /// <summary>
    /// 二级描述
    /// </summary>
    public string level_two_text;
    /// <summary>
    /// 0 未收藏 1 已收藏
    /// </summary>
    public int is_collect;
    /// <summary>
    /// 收藏ID
    /// </summary>
    public int user_collect_id;
    /// <summary>
    /// 收藏名称
    /// </summary>
    public string user_collect_name;
    /// <summary>
    /// Cached result of parsing the remark JSON, filled on first access.
    /// </summary>
    private OneChanPinRemark chanPinRemark;

    /// <summary>
    /// Parses remark with LitJson on first read only, so later changes to remark are not seen. When
    /// parsing gives null, every read parses again.
    /// </summary>
    public OneChanPinRemark ChanPinRemark
    {
        get
        {
            if (chanPinRemark == null)
            {
                chanPinRemark = LitJson.JsonMapper.ToObject<OneChanPinRemark>(remark);
            }
            return chanPinRemark;
        }
    }

    public string mac_dat_url;
    public string imploded_mac_dat;
    public string url5;


    /// <summary>
    /// Every branch of the switch returns dat_url, so the graphics device type does not change the
    /// result. mac_dat_url is never used here.
    /// </summary>
    public string DatUrl
    {
        get
        {
            switch (ASingletonObject<GraphicsDevice>.Instance.type)
            {
                case GraphicsDeviceType.None:

                    break;
                case GraphicsDeviceType.Integrated:
					return dat_url;
                case GraphicsDeviceType.Discrete:
					return dat_url;
                default:
                    break;
            }

			return dat_url;
        }
    }
}
/// <summary>
/// Per-product settings held as JSON in OneChanPin.remark. Field names must match the JSON keys for
/// LitJson to map them.
/// </summary>
[Serializable]
public class OneChanPinRemark
{
    public string emissionPercent;
    public ObjectData.MeshType type;
    public ObjectData.SceneClass SceneType;
    public string ifQuickSet;
    public ObjectData.BGStyleClass BGstyleClass;
    /// <summary>
    /// 特型类型
    /// </summary>
    public ObjectData.TypeClass typeClass;
    /// <summary>
    /// 光束类型
    /// </summary>
    public ObjectData.LightClass lightClass;
    public string ifLightCanHide;
    public ObjectData.FlowerClass mainFlowerClass;
    public ObjectData.BGClass backGroundClass;
    /// <summary>
    /// 舞台类型
    /// </summary>
    public ObjectData.TStageClass tStageClass;
    public ObjectData.StageClass stageClass;
    public ObjectData.ColorClass _color;
    public ObjectData.TableClass tableClass;
	/// <summary>
	/// Decides whether a light is treated as a beam or a flood light.
	/// </summary>
	public ObjectData.灯光类型 guangShuType;
	public string iconname;
    public string objName;
    public string IconName;

}
