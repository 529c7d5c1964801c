/*
 * Serializable envelope wrapping one OnePageCatalog page.
 */
using System;

[Serializable]
public struct OnePageCatalogData
{
    public int code;
    public string msg;
    public OnePageCatalog data;
}
