/*
 * On Awake, if GameRecordData's ifReturnMenu flag is set, clears it so it applies only once,
 * deactivates every needToClose object and activates every needToOpen object.
 */
using UnityEngine;

public class LoadSetting : MonoBehaviour {

    // 页面初始化的时候是否需要关闭某些对象
    public GameObject[] needToClose;

	// Use this for initialization
	void Awake () {
		if(GameRecordData.Self.ifReturnMenu)
        {
            GameRecordData.Self.ifReturnMenu = false;
            for(int i=0;i< needToClose.Length;i++)
            {
                needToClose[i].SetActive(false);
            }
            for (int i = 0; i < needToOpen.Length; i++)
            {
                needToOpen[i].SetActive(true);
            }
        }
	}

    // 页面初始化的时候是否需要打开某些对象
    public GameObject[] needToOpen;
}
