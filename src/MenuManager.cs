/*
 * Wires each button to show the menu at the same index and hide all the others, acting as a tab
 * switcher.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    public Button[] buttons;
    public GameObject[] menus;

    void Start()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            // Copied so each listener keeps its own index rather than the loop's final value.
            int index = i;
            buttons[i].onClick.AddListener(() => OnButtonClicked(index));
        }
    }

    void OnButtonClicked(int index)
    {
        foreach (var menu in menus)
        {
            menu.SetActive(false);
        }

        if (index >= 0 && index < menus.Length)
        {
            menus[index].SetActive(true);
        }
    }
}
