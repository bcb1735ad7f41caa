using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Click listener added to a UI object; the handler gets the object, the event data and the
/// extra arguments given with it.
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler
{
    OnTouchEventHandle onClick;
    object[] onClickParams;

    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    public void SetEventHandle(EnumTouchEventType type, OnTouchEventHandle handle, params object[] _params)
    {
        if (type == EnumTouchEventType.OnClick)
        {
            onClick = handle;
            onClickParams = _params;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(gameObject, eventData, onClickParams);
        }
    }
}
