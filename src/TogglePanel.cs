/*
 * Hides the panel at start and flips its active state whenever TogglePanelVisibility is called.
 */
using UnityEngine;

public class TogglePanel : MonoBehaviour
{
    public GameObject panel;

    void Start()
    {
        if (panel != null)
        {
            panel.SetActive(false);
        }
    }

    public void TogglePanelVisibility()
    {
        if (panel != null)
        {
            panel.SetActive(!panel.activeSelf);
        }
    }
}
