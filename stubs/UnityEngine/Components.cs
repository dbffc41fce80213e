// Stand-in for the Unity engine (not Unity; it draws nothing): the components the game's scripts
// use as data, with only what they call. Sprites and clips are blank placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A blank placeholder for an image.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    /// <summary>A blank placeholder for a sound; it only has a length.</summary>
    public class AudioClip : Object
    {
        public float length { get; }

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool playOnAwake = true;
        [NonSerialized] internal bool awoken;

        /// <summary>Prints what it plays.</summary>
        public void Play() => Console.WriteLine("sound: " + (clip == null ? "none" : clip.name));

        /// <summary>Plays its clip, if it has one, the first time its object wakes in the scene.</summary>
        internal void Wake()
        {
            if (awoken) return;
            awoken = true;
            if (playOnAwake && clip != null) Play();
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect = 16f / 9f;
    }

    public struct AnimatorStateInfo
    {
        public int nameHash { get; internal set; }
    }

    /// <summary>Thrown when a script uses a component that has been destroyed, as in the engine.</summary>
    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    /// <summary>
    /// Keeps the parameters it is given; the state it is in is named after the last bool set
    /// true ("Base Layer.idle" before any). A destroyed one throws.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        string state = "idle";
        public float speed = 1;

        public void SetBool(string name, bool value)
        {
            if (destroyed) throw new MissingReferenceException("the Animator of " + this.name + " has been destroyed");
            parameters[name] = value ? 1 : 0;
            if (value) state = name;
        }

        public void SetFloat(string name, float value) => parameters[name] = value;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { nameHash = StringToHash("Base Layer." + state) };

        public static int StringToHash(string name)
        {
            int hash = 17;
            foreach (char c in name) hash = hash * 31 + c;
            return hash;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;

        public void AddForce(Vector2 force) => velocity = velocity + force / mass * 0.02f;
    }

    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;

        internal Vector2 Center => transform.TransformPoint(offset);
        internal Vector2 Scale => new Vector2(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));

        /// <summary>Whether the two overlap in world space (box rotation is not taken into account).</summary>
        internal static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is BoxCollider2D && b is CircleCollider2D) return Overlap(b, a);
            Vector2 d = b.Center - a.Center;
            if (a is CircleCollider2D circle)
            {
                float r = circle.WorldRadius;
                if (b is CircleCollider2D other) return d.magnitude < r + other.WorldRadius;
                Vector2 half = ((BoxCollider2D)b).WorldHalf;
                var nearest = new Vector2(Mathf.Clamp(-d.x, -half.x, half.x), Mathf.Clamp(-d.y, -half.y, half.y));
                return (nearest + d).magnitude < r;
            }
            Vector2 ha = ((BoxCollider2D)a).WorldHalf, hb = ((BoxCollider2D)b).WorldHalf;
            return Math.Abs(d.x) < ha.x + hb.x && Math.Abs(d.y) < ha.y + hb.y;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float WorldRadius => radius * Math.Max(Scale.x, Scale.y);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal Vector2 WorldHalf => new Vector2(size.x * Scale.x / 2, size.y * Scale.y / 2);
    }

    public static class GUI
    {
        /// <summary>True once after the host presses the button with that label.</summary>
        public static bool Button(Rect position, string text)
        {
            if (Engine.guiPressed != text) return false;
            Engine.guiPressed = null;
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame every root not kept is destroyed and the host builds the scene.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);

        public static void LoadSceneAsync(string sceneName) => Engine.RequestScene(sceneName);
    }
}
