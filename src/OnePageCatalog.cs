/*
 * Serializable product page with two counts, the page string and zuixin_count, several string
 * lists named style, color, price and the like, a color2 string map, and the DescriptionOfAProduct
 * list.
 */
using System;
using System.Collections.Generic;

[Serializable]
public struct OnePageCatalog
{
    public int allNum;
    public int num;
    public string page;
    public int zuixin_count;
    public List<string> style;
    public List<string> color;
    public Dictionary<string, string> color2;
    public List<string> price;
    public List<string> protuct_sur;
    public List<string> Product_people;

    public List<DescriptionOfAProduct> list;
}
