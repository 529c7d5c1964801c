// 商品详情的规格（protuct_sur_name 的一项）
using LitJson;

public class OneSpecificationData
{
	public int id;
	public string name;

	public static OneSpecificationData OneSpecificationData_SDK(string json)
	{
		return JsonMapper.ToObject<OneSpecificationData>(json);
	}
}
