// 海报水印：由用户 id 和底图地址得到后台合成海报的地址
using System;

namespace CodeQiniu.FileOp
{
	public class MixingWaterMarker
	{
		string userId;
		string pictureUrl;

		public MixingWaterMarker(string userId, string pictureUrl)
		{
			this.userId = userId;
			this.pictureUrl = pictureUrl;
		}

		public string MakeRequest()
		{
			// Both values are escaped, so a '&' or a space in them cannot break the query. A null
			// value is sent as empty.
			return "http://test.backend.example/api/poster?user_id=" + Uri.EscapeDataString(userId ?? "") + "&url=" + Uri.EscapeDataString(pictureUrl ?? "");
		}
	}
}
