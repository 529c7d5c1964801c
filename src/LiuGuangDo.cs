/*
 * Animates a Light with two endless LeanTween loops. Intensity ping-pongs between imin and imax,
 * each leg taking intensitySpeed seconds, while the color steps through the colors list in order,
 * each fade taking colSpeed seconds and wrapping to the start. Both loops restart themselves from
 * their completion callbacks, so they run until cancelled; OnDestroy cancels every tween on the
 * object.
 */
using System.Collections.Generic;
using UnityEngine;
//******************* 文件名：LiuGuangDo.cs *******************//
//******************* 最后更新：2020.6.19 *******************//
//******************* 备  注：闪光灯效果 *******************//
/// <summary>
/// 闪光灯效果
/// </summary>
public class LiuGuangDo : ZiZhuan
{
    Light li;
    /// <summary>
    /// 最小发光强度
    /// </summary>
    public float imin = 0.88f;
    /// <summary>
    /// 最大发光强度
    /// </summary>
    public float imax = 3.3f;
    /// <summary>
    /// 渐变速度
    /// </summary>
    public float colSpeed = 3;
    /// <summary>
    /// 渐变速度
    /// </summary>
    public float intensitySpeed = 1.2f;

    public List<Color> colors;
    int colIndex = 0;
    public LTDescr color;
    /// <summary>
    /// Static, so shared by every instance: Start sets it, and whenever it is false Update calls
    /// Start again, starting new loops.
    /// </summary>
    public static bool isC;
    // Use this for initialization
    public void Start()
    {
        li = GetComponent<Light>();
        Shan1();
        Color1();
        isC = true;
    }

    public void Color1()
    {
        if (li)
        {
            color = LeanTween.value(gameObject, li.color, GetColor(), colSpeed).setOnUpdateColor((Color c) =>
            {
                li.color = c;
            }).setOnComplete(Color1);
        }
    }

    public Color GetColor()
    {
        // colors must hold at least one entry; with three colors the index runs 0, 1, 2 and then
        // wraps to 0.
        Color col = colors[colIndex];
        colIndex++;

        if (colIndex == colors.Count)
            colIndex = 0;

        return col;
    }

    public void Shan1()
    {
        LeanTween.value(gameObject, imin, imax, intensitySpeed).setOnUpdate((f) =>
        {
            li.intensity = f;
        }).setOnComplete(Shan2);
    }
    public void Shan2()
    {
        LeanTween.value(gameObject, imax, imin, intensitySpeed).setOnUpdate((f) =>
        {
            li.intensity = f;
        }).setOnComplete(Shan1);
    }

    public void StopColor()
    {
        if (color != null)
            LeanTween.cancel(color.id);
    }

    public override void Update()
    {
        base.Update();

        if (!isC)
            Start();
    }

    public void OnDestroy()
    {
        LeanTween.cancel(gameObject);
    }
}
