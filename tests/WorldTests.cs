/*
 * Checks the game world: camera panning and its lower bound, the game window parented under the
 * desktop's WorkerW so it shows as wallpaper, the drift fish and its removal, and scene-view
 * gizmos. The user32 imports let a test read the real window tree.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using UnityEngine;
using Xunit;

public class WorldTests : Play
{
    [DllImport("user32.dll")]
    static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

    [DllImport("user32.dll")]
    static extern IntPtr GetActiveWindow();

    [DllImport("user32.dll")]
    static extern IntPtr GetParent(IntPtr hWnd);

    [Fact]
    public void TheCameraPansRightAndLeftDownToZero()
    {
        // Holding D for one second pans 5 units. Three seconds of A would pass zero, but the
        // camera stops between -0.11 and 0, and the left arrow cannot push it further.
        Run("key D 1");
        Assert.Equal(5f, Camera.main.transform.position.x, 3);
        // ClickAt converts through the moved camera, so the fish still lands on the chosen world
        // point.
        Fish fish = Buy(1, new Vector3(5, 0, 0));
        Assert.True(Vector3.Distance(new Vector3(5, 0, 0), fish.transform.position) < 0.01f);
        Run("key A 3");
        Assert.InRange(Camera.main.transform.position.x, -0.11f, 0f);
        Run("key LeftArrow 1");
        Assert.InRange(Camera.main.transform.position.x, -0.11f, 0f);
    }

    [Fact]
    public void TheGameWindowBecomesTheDesktopWallpaper()
    {
        Assert.Equal(CameraClearFlags.SolidColor, Camera.main.clearFlags);
        Assert.Equal(new Color(0, 0, 0, 0), Camera.main.backgroundColor);
        // The shell view sits in the first WorkerW; the game goes into the WorkerW behind it.
        IntPtr shellHost = FindWindowEx(IntPtr.Zero, IntPtr.Zero, "WorkerW", null);
        Assert.NotEqual(IntPtr.Zero, FindWindowEx(shellHost, IntPtr.Zero, "SHELLDLL_DefView", null));
        // The search resumes after the shell's WorkerW to find the next one.
        IntPtr workerw = FindWindowEx(IntPtr.Zero, shellHost, "WorkerW", null);
        Assert.NotEqual(IntPtr.Zero, workerw);
        Assert.Equal(workerw, GetParent(GetActiveWindow()));
    }

    [Fact]
    public void TheDriftFishSlidesLeftUntilTheCleanerTakesIt()
    {
        Transform drift = GameObject.Find("DriftFish").transform;
        Run("wait 10");
        // The fish starts at x 8 and is 10.02 units further left after ten seconds. It disappears
        // between 16.9 and 17.1 seconds.
        Assert.Equal(8 - 10.02f, drift.position.x, 2);
        Run("wait 6.9");
        Assert.True(Active("DriftFish"));
        Run("wait 0.2");
        Assert.False(Active("DriftFish"));
        Assert.True(Active("Cleaner") && Active("Feeder") && Active("Warehouse"));
    }

    [Fact]
    public void TheSceneViewDrawsWaypointsRangesAndTheSelectedFeeder()
    {
        Buy(1, Vector3.zero);
        GoldSystem.Instance.currentGold = 20;
        Run("press StationButton", "click 1400 400", "gizmos");
        // Right after the click, the new station draws nothing yet.
        Assert.DoesNotContain("BaseStation(Clone)", log.ToString().Split("> gizmos")[1]);
        Run("wait 0.1", "gizmos Feeder");
        string[] drawn = log.ToString().Split("> gizmos Feeder")[1].Trim().Split('\n');
        // After the wait, fish 1 draws five red spheres, the station draws its radius-5 range and
        // the selected feeder draws a cube: seven lines in all.
        Assert.Equal(5, drawn.Count(line => line.StartsWith("Fish1(Clone): sphere at") && line.EndsWith("radius 0.2 RGBA(1.000, 0.000, 0.000, 1.000)")));
        Assert.Contains("BaseStation(Clone): wire sphere at (4.07, -1.30, 0.00) radius 5 RGBA(0.000, 1.000, 0.000, 1.000)", drawn);
        Assert.Contains("Feeder: wire cube at (7.00, -4.00, 0.00) size (1.00, 1.00, 1.00) RGBA(0.000, 1.000, 0.000, 1.000)", drawn);
        Assert.Equal(7, drawn.Length);
    }
}
