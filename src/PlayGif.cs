using UnityEngine;
using UnityEngine.UI;

/// <summary> 播放动图：启用时按帧率轮换 Image 的图片，停用时回到第一帧 </summary>
public class PlayGif : MonoBehaviour
{
    public Sprite[] sprites = new Sprite[0];
    public float fps = 10;
    private float time;

    public void Update()
    {
        // With no sprites the Image is left as it is.
        if (sprites.Length == 0)
        {
            return;
        }
        time += Time.deltaTime;
        // Counts whole frames elapsed and wraps. With fps 10 and 3 sprites, at 0.35 s (int)3.5 =
        // 3, and 3 % 3 gives frame 0.
        GetComponent<Image>().sprite = sprites[(int)(time * fps) % sprites.Length];
    }

    public void OnDisable()
    {
        time = 0;
        if (sprites.Length > 0)
        {
            GetComponent<Image>().sprite = sprites[0];
        }
    }
}
