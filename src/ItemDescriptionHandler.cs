/*
 * Shows descriptionPanel while the pointer is over this object and hides it otherwise, using
 * EventSystem pointer enter and exit callbacks; the panel starts hidden, and every step tolerates
 * an unset panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ItemDescriptionHandler : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public GameObject descriptionPanel; // 鼠标指向物品时显示的Canvas

    void Start()
    {
        if (descriptionPanel != null)
        {
            descriptionPanel.SetActive(false); // 初始设置为关闭
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (descriptionPanel != null)
        {
            descriptionPanel.SetActive(true); // 显示描述Canvas
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (descriptionPanel != null)
        {
            descriptionPanel.SetActive(false); // 隐藏描述Canvas
        }
    }
}
