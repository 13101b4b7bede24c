// Stand-in of the Unity engine: time, input, screen, camera, log, gizmos, coroutines and the
// attributes that src/ uses.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        // One frame is 0.02 s of game time.
        public static float deltaTime
        {
            get { return 0.02f; }
        }

        public static float time
        {
            get { return Host.frame * deltaTime; }
        }
    }

    public enum KeyCode
    {
        A,
        D,
        LeftArrow,
        RightArrow
    }

    public static class Input
    {
        public static Vector3 mousePosition
        {
            get { return Host.mousePosition; }
        }

        public static bool GetMouseButtonDown(int button)
        {
            return Host.mouseDown[button];
        }

        public static bool GetKey(KeyCode key)
        {
            return Host.keys.Contains(key);
        }
    }

    public static class Screen
    {
        public static int width
        {
            get { return 1920; }
        }

        public static int height
        {
            get { return 1080; }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("error: " + message);
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Console.WriteLine("quit");
            Host.quit = true;
        }
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2
    }

    // An orthographic camera that looks down the z axis; its size is half the view's height.
    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5;
        public float nearClipPlane = 0.3f;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);

        public static Camera main
        {
            get { return Host.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        Vector3 HalfView
        {
            get { return new Vector3(orthographicSize * Screen.width / Screen.height, orthographicSize, 1); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 view = new Vector3(position.x / Screen.width * 2 - 1, position.y / Screen.height * 2 - 1, position.z);
            return transform.position + Vector3.Scale(view, HalfView);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 view = Vector3.Scale(position - transform.position, Vector3.Inverse(HalfView));
            return new Vector3((view.x + 1) / 2 * Screen.width, (view.y + 1) / 2 * Screen.height, view.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
        }
    }

    // Records what is drawn, for the Scene view of the player's `gizmos` command.
    public static class Gizmos
    {
        internal static readonly List<string> drawn = new List<string>();
        internal static string owner;

        public static Color color { get; set; }

        public static void DrawSphere(Vector3 center, float radius)
        {
            drawn.Add(owner + ": sphere at " + center + " radius " + radius + " " + color);
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
            drawn.Add(owner + ": wire sphere at " + center + " radius " + radius + " " + color);
        }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
            drawn.Add(owner + ": wire cube at " + center + " size " + size + " " + color);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Coroutine
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type requiredComponent;

        public RequireComponent(Type requiredComponent)
        {
            this.requiredComponent = requiredComponent;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
