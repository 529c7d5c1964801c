/*
 * On enable, brings this object's parent canvas to the front of the canvases listed on
 * CanvasSpaceOverlay. The list is sorted by sortingOrder, the other canvases are renumbered from 0
 * in that order, and this canvas gets the next number.
 */
using System.Linq;
using UnityEngine;

public class SetCanvasSortOrder : MonoBehaviour
{
    public void OnEnable()
    {
        if (CanvasSpaceOverlay.Instance && CanvasSpaceOverlay.Instance.setCanvasSortOrder != null)
        {
            CanvasSpaceOverlay.Instance.setCanvasSortOrder =
                CanvasSpaceOverlay.Instance.setCanvasSortOrder.OrderBy(c => c.sortingOrder).ToList();

            int maxSortOrder = -1;
            for (int i = 0; i < CanvasSpaceOverlay.Instance.setCanvasSortOrder.Count; i++)
            {
                if (CanvasSpaceOverlay.Instance.setCanvasSortOrder[i]
                    .Equals(GetComponentInParent<Canvas>()) == false)
                {
                    // For example, orders 5, 9 and 20, with this canvas at 9, become 0 and 1 for
                    // the others and 2 for this canvas.
                    CanvasSpaceOverlay.Instance.setCanvasSortOrder[i].sortingOrder = ++maxSortOrder;
                }
            }

            GetComponentInParent<Canvas>().sortingOrder = ++maxSortOrder;
        }
    }
}
