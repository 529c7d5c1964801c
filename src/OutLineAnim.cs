/*
 * Animates a UIShadow offset while the pointer is over the element, growing it on enter and
 * shrinking it on exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Coffee.UIExtensions;

public class OutLineAnim : ShowHideObject, IPointerEnterHandler, IPointerExitHandler
{
    public UIShadow uIShadow;
    /// <summary>
    /// 偏移最大值
    /// </summary>
    public float effectDistanceMax = 8;
    /// <summary>
    /// 偏移最小值
    /// </summary>
    public float effectDistanceMin;
    /// <summary>
    /// 偏移动画持续时间
    /// </summary>
    public float time = 0.2f;

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Cancelling first stops the opposite tween, so two tweens never write effectDistance at
        // once.
        LeanTween.cancel(gameObject);
        LeanTween.value(gameObject, effectDistanceMin, effectDistanceMax, time).setOnUpdate((float f) =>
        {
            // With f = 8, the offset is (8, -8), which moves the shadow right and down.
            uIShadow.effectDistance = new Vector2(f, -f);
        });
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        LeanTween.cancel(gameObject);
        // Exit always starts from the maximum, even if the enter tween stopped partway.
        LeanTween.value(gameObject, effectDistanceMax, effectDistanceMin, time).setOnUpdate((float f) =>
        {
            uIShadow.effectDistance = new Vector2(f, -f);
        });
    }
}
