/*
 * Quits the application when a UI event calls QuitGame; Unity ignores the call in the editor.
 */
using UnityEngine;

public class QuitGameButton : MonoBehaviour
{
    public void QuitGame()
    {
        Application.Quit();
    }
}
