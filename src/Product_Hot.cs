// 商品详情的热门搭配（product_hot）与其中每一项搭配（matching）
using System.Collections.Generic;

public class Product_Hot
{
	public int id;
	public string name;
	public List<Matching> matching;
}

public class Matching
{
	public int id;
	public string vid;
	public string matching_name;
	public string url;
	public string category;
}
