// 商品详情里本商品所在的收藏专辑（collect_category_list）与专辑里的收藏记录（collect_detail）
using System.Collections.Generic;

public class Collect_Category_List
{
	public string name;
	public List<Collect_Category_List_Fenglei> collect_category_list_fenglei;
}

public class Collect_Category_List_Fenglei
{
	public int id;
	public int user_id;
	public int cid;
	public int user_collect_id;
}
