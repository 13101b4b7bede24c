/*
 * Re-raises UI pointer enter and exit as parameterless events, so subscribers need not handle
 * PointerEventData.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MouseOverHandler : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public event MouseOverAction onMouseOver;
    public event MouseOverAction onMouseExit;

    public void OnPointerEnter(PointerEventData eventData)
    {
        onMouseOver?.Invoke();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        onMouseExit?.Invoke();
    }

    public delegate void MouseOverAction();
}
