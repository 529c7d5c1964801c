/*
 * Lists the user's coupons and decides whether to offer the claim button. On enable it first
 * fetches the full coupon list, then the user's own list, and passes both to OnYouHuiQuan. Owned
 * coupons go into one of two containers according to is_use. The button appears as soon as any
 * coupon in the full list has no matching id among the owned ones. OnDisable destroys the rows and
 * resets the button, so the next enable rebuilds everything.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelYouHuiQuanGuanLi : APanelUniversal
{
    public GameObject prefabOneYouHuiQuan;
    public Transform contentYiLingQu;
    public Transform contentYiShiYong;

    public Button btnLingQuan;
    public override void OnEnable()
    {
        base.OnEnable();
        StartCoroutine(ASingletonObject<NetProbably>.Instance.YouHuiQuanList(o=> {
            StartCoroutine(ASingletonObject<NetProbably>.Instance.UserYouHuiQuanList(  ASingletonObject<UserInfo>.Instance.userId,   ogyhqldb=> { OnYouHuiQuan(o,ogyhqldb); }));
        }));
    }

    public void OnYouHuiQuan(OnGetYouHuiQuanListDataBack o, OnGetYouHuiQuanListDataBack ogyhqldb )
    {
        for (int i = 0; i < ogyhqldb.data.Count; i++)
        {
            // An is_use of 0 puts the row under contentYiLingQu; any other value puts it under
            // contentYiShiYong.
            GameObject obj =
            ogyhqldb.data[i].is_use== 0 ? Instantiate<GameObject>(prefabOneYouHuiQuan, contentYiLingQu) : Instantiate<GameObject>(prefabOneYouHuiQuan, contentYiShiYong);

            OneYouHuiQuan oyhq = obj.GetComponent<OneYouHuiQuan>();

            oyhq.Init(ogyhqldb.data[i], ogyhqldb.data[i].is_use);  
        }

        for (int i = 0; i < o.data.Count; i++)
        {
            bool isYiLingQu = false; 
            //检测领取的是否具有

            for (int j = 0; j < ogyhqldb.data.Count; j++)
            {
                if (o.data[i].id== ogyhqldb.data[j].id)
                {
                    isYiLingQu = true;
                    break;
                }
            }

            if (!isYiLingQu)
            {
                //允许领取
                btnLingQuan.gameObject.SetActive(true);
                btnLingQuan.onClick.AddListener(() => {
                    ASingletonObject<CanvasSpaceOverlay>.Instance.panelZhiFu.ShowOpenVip();
                    ASingletonObject<CanvasSpaceOverlay>.Instance.panelSettingGeRenZhongXin.gameObject.SetActive(false);

                });

                // Returning after the first unclaimed coupon adds the listener only once per fill;
                // if every coupon is already owned, the button stays hidden.
                return;

            }
        }

        //都领取过了
       

    }

    public void MoveIn()
    {
        Show();
        LeanTween.moveX(GetComponent<RectTransform>(), 0, 0.5f);
    }

    public void MoveOut()
    {

        // Slides 721 units to the right over 0.5 seconds, mirroring MoveIn's slide back to 0, and
        // then runs the base Hide.
        LeanTween.moveX(GetComponent<RectTransform>(), 721.0f, 0.5f).setOnComplete(base.Hide);
    }

    public override  void Hide()
    {
        MoveOut();
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelSettingGeRenZhongXin.panelGeRenZhongXin.MoveIn();
    }

    public void OnDisable()
    {
        contentYiLingQu.DestroyChinds();
        contentYiShiYong.DestroyChinds();
        btnLingQuan.onClick.RemoveAllListeners();
        btnLingQuan.gameObject.SetActive(false);
    }
}
