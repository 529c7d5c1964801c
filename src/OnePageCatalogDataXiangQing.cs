/// <summary>
/// Envelope whose payload is a single DescriptionOfAProduct instead of a page.
/// </summary>
public struct OnePageCatalogDataXiangQing
{
    public int code;
    public string msg;
    public DescriptionOfAProduct data;
}
