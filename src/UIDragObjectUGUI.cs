/*
 * Lets a UI panel be dragged by following mouse position deltas, then on release eases it back so
 * it stays fully on screen. halfSize, recomputed on each enable, sets how far the centre must stay
 * from each edge. One stored coroutine handle lets a new drag or release stop any running ease
 * before anything else moves the panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using XLua;
[LuaCallCSharp]
public class UIDragObjectUGUI : ShowHideObject, IBeginDragHandler,
IDragHandler, IEndDragHandler
{
    private RectTransform popupTransform;
    private Vector2 halfSize;
    private IEnumerator moveToPosCoroutine;
    public void Awake()
    {
        popupTransform = (RectTransform)transform;
    }
    public void OnEnable()
    {
        // Half the rect size is scaled by the root's x scale, used for both axes: sizeDelta (400,
        // 200) at scale 0.5 gives (100, 50).
        this.halfSize = (this.popupTransform.sizeDelta * 0.5f) * this.popupTransform.root.localScale.x;

    }
    public IEnumerator MoveToPosAnimation(Vector3 targetPos)
    {
        float counter = 0;
        Vector3 srcPos = popupTransform.position;
        while (counter < 1)
        {
            // counter grows by 4 per second of unscaled time, so the ease takes about a quarter
            // second even while timeScale is 0. Lerp clamps a counter above 1, so the last step
            // lands exactly on targetPos.
            counter += 4 * Time.unscaledDeltaTime;
            popupTransform.position = Vector3.Lerp(srcPos, targetPos, counter);
            yield return null;
        }
    }


    /// <summary>
    /// 是否正在拖动
    /// </summary>
    public bool isDraging=false;
    Vector3 ooo;
    public void OnBeginDrag(PointerEventData data)
    {
        isDraging = true;
        if (moveToPosCoroutine != null)
        {
            StopCoroutine(moveToPosCoroutine);
            moveToPosCoroutine = null;
        }
        // Drag deltas come from Input.mousePosition, not from the event data. This start point is
        // replaced after every OnDrag step.
        ooo = Input.mousePosition;

    }

    public void OnDrag(PointerEventData data)
    {
        // 计算拖拽后的位置变化
        Vector3 moveVector = Input.mousePosition - ooo;

        popupTransform.position += moveVector; // 应用物体位置变化
        ooo = Input.mousePosition;
    }

    public void OnEndDrag(PointerEventData data)
    {
        // 判断屏幕宽高，不能让物体超出屏幕问题
        int screenWidth = Screen.width;
        int screenHeight = Screen.height;

        Vector3 destPos = popupTransform.position;          // 记录当前位置
        float posX = destPos.x;
        float posY = destPos.y;



        // 物体右边被拖离屏幕右边范围
        if (posX > screenWidth - this.halfSize.x)
        {
            destPos = new Vector3(screenWidth - this.halfSize.x, destPos.y, 0);

        }
        // 物体左边被拖离屏幕左边范围
        if (posX < 0 + this.halfSize.x)
        {
            destPos = new Vector3(this.halfSize.x, destPos.y, 0);

        }

        // 物体上侧被拖离屏幕上侧范围
        if (posY > screenHeight - this.halfSize.y)
        {
            destPos = new Vector3(destPos.x, screenHeight - this.halfSize.y, 0);
        }

        // 物体下侧被拖离屏幕下侧范围
        if (posY < 0 + this.halfSize.y)
        {
            destPos = new Vector3(destPos.x, this.halfSize.y, 0);
        }
        // Stops any ease still running before the new one starts, so two coroutines never move the
        // panel at once.
        if (moveToPosCoroutine != null)
        {
            StopCoroutine(moveToPosCoroutine);
        }
        moveToPosCoroutine = this.MoveToPosAnimation(destPos);
        StartCoroutine(moveToPosCoroutine);

        isDraging = false;
    }
}
