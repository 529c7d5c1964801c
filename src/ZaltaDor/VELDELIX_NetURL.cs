// 后端接口地址：用户相关与通用两组
namespace ZaltaDor.NetFrame
{
	public static class VELDELIX_NetURL_USER
	{
		/// <summary>
		/// These are const, so their values are built into every assembly that uses them; after a
		/// change those assemblies must be rebuilt.
		/// </summary>
		public const string V_QuDao_ErWeiMaHuoQu = "http://test.backend.example/api/channel/qrcode";
		public const string V_QuDao_ErWeiMaHuoQu_By_YaoQingMa = "http://test.backend.example/api/channel/by_invite";
		public const string V_Sync_GetFileList = "http://test.backend.example/api/sync/filelist";
		public const string V_Sync_ThreeDFile = "http://test.backend.example/api/sync/threedfile";
		public const string V_XiaZaiJiLuHuoQu = "http://test.backend.example/api/user/download_log";
		public const string V_XiaoFeiJiLuHuoQu = "http://test.backend.example/api/user/order_log";
		public const string V_ShowGetShiPin = "http://test.backend.example/api/vip1/download_check";
		public const string V_AItem = "http://test.backend.example/api/aitem";
		public const string V_ChaoJiVipShiGong = "http://test.backend.example/api/vip1/construction";
		public const string V_ChaoJiVipJiLu = "http://test.backend.example/api/vip1/construction_log";
		public const string V_ChannelJieChuXIanZhi = "http://test.backend.example/api/user/login_limit";
		public const string V_IsTanChuangYaoQing = "http://test.backend.example/api/user/invite_popup";
		public const string V_MyYaoQingMingDan = "http://test.backend.example/api/user/invites";
		public const string V_JinRishengcahngTuTiShi = "http://test.backend.example/api/vip1/design_download_check";
	}

	public static class VELDELIX_NetURL_TONGYONG
	{
		public const string RNotice_GonggaoLieBiao = "http://test.backend.example/api/notice/list";
		public const string RNotice_BuYaoXianShiGonggao = "http://test.backend.example/api/notice/dismiss";
		public const string RNotice_XiaoxiLieBiao = "http://test.backend.example/api/notice/messages";
		public const string R_JinRishengcahngTuJiLvXiaZaiCiShu = "http://test.backend.example/api/vip1/download_record";
	}
}
