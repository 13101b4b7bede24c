// Stand-in of the Unity engine: renderers, sprites, materials, animator and audio. Nothing is drawn
// or heard; the player's `show` prints what a player would see, and a sound prints its name.
using System;

namespace UnityEngine
{
    // Placeholder art: a named blank sprite of 1 x 1 unit.
    public class Sprite : Object
    {
        // The sprite's own bounds, before any object's scale.
        public Bounds bounds
        {
            get { return new Bounds { size = new Vector3(1, 1, 0) }; }
        }
    }

    public class AudioClip : Object
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Vector3 size = sprite == null ? Vector3.zero : Vector3.Scale(sprite.bounds.size, new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), 0));
                return new Bounds { center = transform.position, size = size };
            }
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        public Material(Shader shader)
        {
            name = shader.name;
        }
    }

    public class LineRenderer : Renderer
    {
        internal Vector3[] points = new Vector3[0];
        public float widthMultiplier = 1;
        public bool loop;
        public bool useWorldSpace = true;
        public Material material;
        public Color startColor = Color.white;
        public Color endColor = Color.white;

        public int positionCount
        {
            get { return points.Length; }
            set { Array.Resize(ref points, value); }
        }

        public void SetPosition(int index, Vector3 position)
        {
            points[index] = position;
        }
    }

    public class Animator : Behaviour
    {
        internal string state;

        public void Play(string stateName)
        {
            state = stateName;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound " + clip.name);
        }

        // A sound played at a place in the world, from no object's source, so nothing cuts it off.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Console.WriteLine("sound " + clip.name + " at " + position);
        }
    }
}
