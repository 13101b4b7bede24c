/*
 * On Windows, embeds the game window in the desktop as a wallpaper. Start clears the camera to a
 * transparent colour, then sends Progman a message and scans the top-level windows for the one
 * holding SHELLDLL_DefView. The WorkerW found after it becomes the new parent of the active
 * window, which is turned into a visible child and resized to the screen. If no WorkerW is found,
 * the window is left unchanged.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class WallpaperManager : MonoBehaviour
{
    [DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError = true)]
    private static extern System.IntPtr FindWindow(string lpClassName, string lpWindowName);

    [DllImport("user32.dll", EntryPoint = "FindWindowEx", SetLastError = true)]
    private static extern System.IntPtr FindWindowEx(System.IntPtr hwndParent, System.IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

    [DllImport("user32.dll", EntryPoint = "SendMessageTimeout", SetLastError = true)]
    private static extern bool SendMessageTimeout(System.IntPtr hWnd, uint Msg, System.IntPtr wParam, System.IntPtr lParam, SendMessageTimeoutFlags fuFlags, uint uTimeout, out System.IntPtr lpdwResult);

    [DllImport("user32.dll", EntryPoint = "SetParent")]
    private static extern System.IntPtr SetParent(System.IntPtr hWndChild, System.IntPtr hWndNewParent);

    [DllImport("user32.dll", EntryPoint = "GetActiveWindow")]
    private static extern System.IntPtr GetActiveWindow();

    [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
    private static extern int SetWindowLong(System.IntPtr hWnd, int nIndex, uint dwNewLong);

    [DllImport("user32.dll", EntryPoint = "SetWindowPos")]
    private static extern bool SetWindowPos(System.IntPtr hWnd, System.IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

    /// <summary>
    /// GWL_STYLE selects the window style for SetWindowLong; replacing the style with only WS_CHILD
    /// | WS_VISIBLE removes the title bar and border so the window can sit inside another window.
    /// </summary>
    private const int GWL_STYLE = -16;
    private const uint WS_CHILD = 0x40000000;
    private const uint WS_VISIBLE = 0x10000000;
    /// <summary>
    /// Together these tell SetWindowPos to show without activating and to keep the Z order, so the
    /// zero hWndInsertAfter argument is ignored.
    /// </summary>
    private const uint SWP_NOACTIVATE = 0x0010;
    private const uint SWP_SHOWWINDOW = 0x0040;
    private const uint SWP_NOZORDER = 0x0004;

    void Start()
    {
        SetTransparentBackground();
        SetAsWallpaper();
    }

    private void SetTransparentBackground()
    {
        Camera.main.clearFlags = CameraClearFlags.SolidColor;
        Camera.main.backgroundColor = Color.clear;
    }

    private void SetAsWallpaper()
    {
        System.IntPtr progman = FindWindow("Progman", null);
        System.IntPtr result = System.IntPtr.Zero;
        // The 1000 ms timeout limits how long Start can wait on Progman before the window search
        // continues.
        SendMessageTimeout(progman, 0x052C, System.IntPtr.Zero, System.IntPtr.Zero, SendMessageTimeoutFlags.SMTO_NORMAL, 1000, out result);

        System.IntPtr workerw = System.IntPtr.Zero;
        // The SHELLDLL_DefView window is a child of a top-level window (a WorkerW, or Progman), so
        // each top-level window is searched in turn. With a zero parent, FindWindowEx searches
        // top-level windows, starting after the window given.
        System.IntPtr shellView = System.IntPtr.Zero;
        System.IntPtr shellHost = System.IntPtr.Zero;
        // The assignment in the condition moves shellHost forward one top-level window per pass.
        // The loop stops with shellHost on the first holder found, or when the windows run out
        // with shellView still zero.
        while (shellView == System.IntPtr.Zero && (shellHost = FindWindowEx(System.IntPtr.Zero, shellHost, null, null)) != System.IntPtr.Zero)
        {
            shellView = FindWindowEx(shellHost, System.IntPtr.Zero, "SHELLDLL_DefView", null);
        }
        
        // If a SHELLDLL_DefView window exists, the WorkerW after the window holding it is used.
        // Otherwise the first WorkerW after Progman is used.
        if (shellView != System.IntPtr.Zero)
        {
            workerw = FindWindowEx(System.IntPtr.Zero, shellHost, "WorkerW", null);
        }
        else
        {
            workerw = FindWindowEx(System.IntPtr.Zero, progman, "WorkerW", null);
        }

        if (workerw != System.IntPtr.Zero)
        {
            // The window active for this thread when Start runs is the one moved, so the game
            // window has to be active at that point.
            System.IntPtr unityWindow = GetActiveWindow();
            SetWindowLong(unityWindow, GWL_STYLE, WS_CHILD | WS_VISIBLE);
            SetParent(unityWindow, workerw);
            // For a child window, 0,0 is the top-left of the parent's client area; Screen.width
            // and Screen.height give the game's current resolution.
            SetWindowPos(unityWindow, System.IntPtr.Zero, 0, 0, Screen.width, Screen.height, SWP_NOACTIVATE | SWP_SHOWWINDOW | SWP_NOZORDER);
        }
    }

    [System.Flags]
    private enum SendMessageTimeoutFlags : uint
    {
        SMTO_NORMAL = 0x0,
        SMTO_BLOCK = 0x1,
        SMTO_ABORTIFHUNG = 0x2,
        SMTO_NOTIMEOUTIFNOTHUNG = 0x8
    }
}
