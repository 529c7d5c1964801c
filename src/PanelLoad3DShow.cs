/*
 * A loading panel that shows the ButtomParticle singleton while enabled. ShowNoImg hides the image
 * and moves the description text and quan to a centred layout. OnDisable restores the side-by-side
 * positions, resets the text to 0%, clears the image texture and reactivates it, so each opening
 * starts in the image layout.
 */
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.UI;

public class PanelLoad3DShow : APanelUniversalOnEnable
{
    /// <summary>
    /// 加载的文字
    /// </summary>
    public Text textLoading;
    /// <summary>
    /// 加载的视频/照片
    /// </summary>
    public DisplayUGUI img;

    public Text textShuoMing;

    /// <summary>
    /// 正在加载的物品名
    /// </summary>
    public Text textLoadTile;

    public RectTransform quan;

    public override void OnEnable()
    {
        base.OnEnable();
        ASingletonObject<ButtomParticle>.Instance.Show();
    }

    public void ShowNoImg()
    {
        textShuoMing.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -400);
        quan.anchoredPosition = Vector3.zero;
        img.gameObject.SetActive(false);
    }

    public void OnDisable()
    {
        img._defaultTexture = null;
        textLoading.text = "0%";
        textShuoMing.GetComponent<RectTransform>().anchoredPosition = new Vector2(-480, -180);
        quan.anchoredPosition = new Vector2(480, 0);

        img.gameObject.SetActive(true);
        // The null check covers the singleton being gone by the time this disables.
        if (ASingletonObject<ButtomParticle>.Instance)
        {
            ASingletonObject<ButtomParticle>.Instance.Hide();
        }
    }
}
