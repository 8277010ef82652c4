// Stand-in for the Unity engine (UnityEngine): the built-in components and assets the scripts use.
// Nothing is drawn, heard or simulated; each keeps what was asked of it for a host to read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
        public Rect rect;
    }

    public class Font : Object
    {
    }

    public static class Resources
    {
        /// <summary>An asset built into the engine, such as the font "Arial.ttf".</summary>
        public static T GetBuiltinResource<T>(string path) where T : Object, new()
        {
            return new T { name = path };
        }
    }

    public enum RenderMode { ScreenSpaceOverlay }

    /// <summary>Where UI draws; ScreenSpaceOverlay draws it over the whole screen.</summary>
    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
    }

    /// <summary>The world is one unit a pixel, its origin at the middle of the screen.</summary>
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return Host.Find<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy); }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return position - transform.position + new Vector3(Screen.width / 2f, Screen.height / 2f);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position + transform.position - new Vector3(Screen.width / 2f, Screen.height / 2f);
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        /// <summary>Every clip played once, in order.</summary>
        public List<AudioClip> oneShots { get; } = new List<AudioClip>();

        public void Play()
        {
            isPlaying = true;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            oneShots.Add(clip);
        }
    }

    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1;

        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) ? (int)v : 0; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color;
    }

    public class RectTransform : Component
    {
        public Rect rect;
    }

    public class Rigidbody2D : Component
    {
        public float gravityScale;
        /// <summary>The sum of the forces added.</summary>
        public Vector2 force;

        public void AddForce(Vector2 force)
        {
            this.force = new Vector2(this.force.x + force.x, this.force.y + force.y);
        }

        public void Sleep()
        {
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class EdgeCollider2D : Collider2D
    {
    }

    public class DistanceJoint2D : Behaviour
    {
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Font font;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }
}
