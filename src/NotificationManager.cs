/*
 * Clears pending local notifications on Awake, then in Start reads a JSON list of notifications
 * from a fetched item's title and schedules each one ten times, a day apart. The first comes
 * everyMinute minutes after Start.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using XLua;

[Hotfix]
public class NotificationManager : ShowHideObject
{
    public int everyMinute = 0;

    public void Awake()
    {
        LocalNotification.ClearNotifications();
    }
    public void Start()
    {
        StartCoroutine(NetProbably.Instance.GetAItem("安卓通知", (OnGetAItemDataBack ac) =>
        {
            List<OneNotification> oneNotifications = JsonMapper.ToObject<List<OneNotification>>(   ac.data.title);
            int id = 1;
            for (int i = 0; i < oneNotifications.Count; i++)
            {
                for (int j = 0; j < 10; j++)
                {
                    // Delay in milliseconds: with everyMinute 5 and j 2, that is 300000 +
                    // 172800000. Ids run from 1, so three notifications use ids 1 to 30.
                    LocalNotification.SendNotification(id++, everyMinute*60*1000+ j * 86400000, oneNotifications[i].title, oneNotifications[i].content, new Color32(0xff, 0x44, 0x44, 255), true, true, true, "app_icon", null, "default");
                }
            }
        }));
    }
}
