/*
 * A draggable UI panel that follows the pointer and, on release, glides to the nearest screen
 * edge. isPopupBeingDragged blocks click forwarding while a drag is in progress. Each drag start
 * or release stops the running snap coroutine. After the glide, direction records Left or Right.
 * Every pointer phase is re-raised as a C# event for listeners. A release also switches off
 * turnPages on a shared panel for two frames.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LitJson;
using UnityEngine.EventSystems;
using Random = UnityEngine.Random;

public class DragSmallThings : ShowHideObject, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private RectTransform popupTransform;//拖拽的对象

    private Vector2 halfSize;//拖拽对象的一半

    public bool isPopupBeingDragged = false;//是否拖拽

    /// <summary>
    /// Holds the running snap animation so that a new drag or release can stop it first.
    /// </summary>
    private IEnumerator moveToPosCoroutine;  //协程

    public event Action<PointerEventData> OnPointerClickE;//点击事件
    public event Action<PointerEventData> OnBeginDragE;//拖拽开始事件
    public event Action<PointerEventData> OnDragE;//拖拽中事件
    public event Action<PointerEventData> OnEndDragE;//拖拽结束事件
    public event Action OnEndDragEndDo;//拖拽结束事件结束执行事件

    public enum Direction {
        None,
        Top,
        Buttom,
        Left,
        Right,
        Forward,//前
        After,//后
        LeftTop,
        RightTop,
        LeftButtom,
        RightButtom
    }
    /// <summary>
    /// Only Left or Right is ever assigned here, and only when a snap animation finishes.
    /// </summary>
    public Direction direction = Direction.None;

    private void Awake()
    {
        popupTransform = (RectTransform)transform;
    }
    void Start()
    {
        // This runs in Start, after Awake has set popupTransform. The root's x scale is used for
        // both axes: a 200×100 panel under root scale 0.5 gives (50, 25), which is in the same
        // screen pixels as the positions in OnEndDrag.
        halfSize = popupTransform.sizeDelta * 0.5f * popupTransform.root.localScale.x;
    }
    #region 事件

    /// <summary>
    /// 点击--必须和拖拽在一个物体上用
    /// </summary>
    public void OnPointerClick(PointerEventData data)
    {
        if (!isPopupBeingDragged&&OnPointerClickE!=null)
        {
            OnPointerClickE(data);
        }
    }

    /// <summary>
    /// 拖拽吸附边框
    /// </summary>
    IEnumerator MoveToPosAnimation(Vector3 targetPos)
    {
        float timer = 0;
        Vector3 orginPos = popupTransform.position;

        // timer advances by four times the unscaled delta, so the glide takes about 0.25 s
        // whatever Time.timeScale is. Vector3.Lerp clamps t to 1, so the last frame lands exactly
        // on targetPos.
        while (timer < 1f)
        {
            timer += 4 * Time.unscaledDeltaTime;
            popupTransform.position = Vector3.Lerp(orginPos, targetPos, timer);
            yield return null;
        }

        // The x offset is compared with half the screen width using integer division. On a
        // 1920-wide screen, an offset beyond 960 either way gives Left, and anything else gives
        // Right.
        if (Mathf.Abs(GetComponent<RectTransform>().anchoredPosition.x) > Screen.width / 2)
        {
            direction = Direction.Left;
        }
        else
        {
            direction = Direction.Right;
        }
        // Listeners run after direction has been updated.
        if(OnEndDragEndDo!=null)
        {
            OnEndDragEndDo();
        }
    }

    public void OnBeginDrag(PointerEventData data)
    {
        isPopupBeingDragged = true;
        // A drag that starts mid-glide leaves the panel where the animation had moved it.
        if (moveToPosCoroutine != null)
        {
            StopCoroutine(moveToPosCoroutine);
            moveToPosCoroutine = null;
        }

        if (OnBeginDragE != null)
        {
            OnBeginDragE(data);
        }
    }

    public void OnDrag(PointerEventData data)
    {
        // The pivot is put right on the pointer, so grabbing off-center makes the panel jump.
        this.popupTransform.position = data.position;
        if (OnDragE != null)
        {
            OnDragE(data);
        }
    }

    public void OnEndDrag(PointerEventData data)
    {
        int screenWidth = Screen.width;
        int screenHeight = Screen.height;

        Vector3 pos = popupTransform.position;

        float left = pos.x;
        float right = Mathf.Abs(pos.x - screenWidth);
        // top is the distance to y = 0 and buttom the distance to screenHeight. Only their minimum
        // is used.
        float top = Mathf.Abs(pos.y);

        float buttom = Mathf.Abs(pos.y - screenHeight);

        float minLeftRight = Mathf.Min(left, right);
        float minTopButtom = Mathf.Min(top, buttom);

        // The axis with the closer edge wins, and a tie goes to top or bottom. Example on
        // 1920×1080 with pos (300, 500): left 300, right 1620, top 500, buttom 580. Since 300 <
        // 500, the panel docks at x = halfSize.x.
        if (minLeftRight < minTopButtom)
        {
            //左右停靠
            if (left < right)
            {
                pos = new Vector3(halfSize.x, pos.y, 0f);
            }
            else
            {
                pos = new Vector3(screenWidth - halfSize.x, pos.y, 0f);
            }

            // The clamp keeps the whole panel on screen along the edge it docks to.
            pos.y = Mathf.Clamp(pos.y, halfSize.y, screenHeight - halfSize.y);
        }
        else
        {
            //上下停靠
            if (top < buttom)
            {
                pos = new Vector3(pos.x, halfSize.y, 0f);
            }
            else
            {
                pos = new Vector3(pos.x, screenHeight - halfSize.y, 0f);
            }

            pos.x = Mathf.Clamp(pos.x, halfSize.x, screenWidth - halfSize.x);
        }
        if (moveToPosCoroutine != null)
        {
            StopCoroutine(moveToPosCoroutine);
        }

        moveToPosCoroutine = MoveToPosAnimation(pos);
        StartCoroutine(moveToPosCoroutine);

        // This is cleared before OnEndDragE fires, so listeners see the drag as finished.
        isPopupBeingDragged = false;

        // This depends on CanvasSpaceOverlay.Instance.panelKanTu3 being available when the drag
        // ends.
        StartCoroutine(SetTurnPages());

        if (OnEndDragE != null)
        {
            OnEndDragE(data);
        }
    }
    public IEnumerator SetTurnPages()
    {
        CanvasSpaceOverlay.Instance.panelKanTu3.turnPages.enabled = false;//因为他有move的这个功能会导致四个角会吸附最近的顶角延伸 
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        CanvasSpaceOverlay.Instance.panelKanTu3.turnPages.enabled = true;
    }
    #endregion
}
