/*
 * Drags a UI element with the pointer. At drag start it records the offset between the element and
 * the pointer's world point, then it keeps that offset while dragging, so the element doesn't jump
 * onto the pointer.
 */
using UnityEngine;
using UnityEngine.EventSystems;



[RequireComponent(typeof(RectTransform))]
public class UGUIDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    Vector3 offset = Vector3.zero;
    bool isDrag = false;
    public void OnBeginDrag(PointerEventData eventData)
    {

        isDrag = false;
        SetDragObjPostion(eventData);
    }
    public void OnDrag(PointerEventData eventData)
    {
        isDrag = true;
        SetDragObjPostion(eventData);

    }

    public void OnEndDrag(PointerEventData eventData)
    {

        SetDragObjPostion(eventData);
    }
    void SetDragObjPostion(PointerEventData eventData)
    {
        RectTransform rect = GetComponent<RectTransform>();
        Vector3 pWorldpoint;
        //sreaen position -> world position
        bool isRect = RectTransformUtility.ScreenPointToWorldPointInRectangle(rect, eventData.position, eventData.pressEventCamera, out pWorldpoint);
        // False when the pointer's ray misses the element's plane; the position and offset are
        // then left unchanged.
        if (isRect)
        {
            if (isDrag)
                rect.position = pWorldpoint + offset;
            else
                offset = rect.position - pWorldpoint;
        }
    }


}
