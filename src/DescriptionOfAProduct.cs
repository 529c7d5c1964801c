/*
 * Holds one product's data as public fields with no behaviour of its own, so serializers that map
 * public fields can fill it from text or write it back; [Serializable] allows that and [Hotfix]
 * lets XLua patch the class at runtime. Several values are stored twice, as a raw field and a
 * matching *_text string.
 */
using System;
using System.Collections.Generic;
using XLua;

[Hotfix]
[Serializable]
public class DescriptionOfAProduct
{
    public int id;
    public string name;
    public string price;
    public string image;
    public string color;
    public string style;
    public string protuct_sur;
    public string Product_people;
    public List<string> video;
    public List<string> mp3_url;
    public List<string> images;
    public string vr_img;
    public string load_url;
    public string load_pwd;
    /// <summary>
    /// is_public, status and choice are ints paired with the strings is_public_text, status_text
    /// and choice_text further down; they are separate fields, so changing one leaves the other as
    /// it was.
    /// </summary>
    public int is_public;
    public int status;
    public int weigh;
    /// <summary>
    /// create_time is a 32-bit int, paired with create_time_text.
    /// </summary>
    public int create_time;
    public string product_price;
    public int choice;
    public List<string> file_url;
    public int is_file;
    public string category;
    public string load_price;
    public int load_integral;
    public string keyword;
    public List<string> file_url_mac;
    public List<string> file_url_mac_2;
    public List<string> file_url_android_2;
    public List<OneSyncFileData> fang_an;
    public List<OneSyncFileData> wu_liao;
    public List<OneSyncFileData> shipin;
    public int is_collect;
    public int user_collect_id;
    public string is_public_text;
    public string status_text;
    public string choice_text;
    public string create_time_text;
    public OnChaoJiVipShiGongDownData loadData;
    public string vip;
    public int is_vip1_down;
    public List<string> zan_men_bai_win;
    public List<string> zan_men_bai_and;
    public List<string> zan_men_bai_mac;
    public List<string> zan_men_bai_ios;
    // Not serialized: null on a new description, set from Product_uid when a stored work is loaded for editing.
    public string productId { get; set; }
    public bool ifshoucang;
    public bool ifDownload;
    public string mobileest;
    public OneSpecificationData product_sur;
    public string color_name;
    public string asset_name;
    public string logo;
    public string content;
    public List<Product_Hot> product_hot;
    public List<Collect_Category_List> collect_category_list;
    public bool ifStatus;
    public string cid;
    public string yushou;
    public string yushou_price;
    public string personal;
    public string specialFor;
}
