// A stand-in for the Unity engine: the components that the scripts and the host use. Nothing is
// drawn or heard, animators only keep their parameters, and every collider is a circle.
using System.Collections.Generic;

namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    // A blank placeholder for the art.
    public class Sprite : Object
    {
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }

        public bool GetBool(string name) => parameters.TryGetValue(name, out bool value) && value;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            if (enabled)
            {
                isPlaying = true;
            }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    // Stand-in: touches another while their circles (position and radius) overlap.
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public float radius;
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public class PolygonCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        // The other object.
        public GameObject gameObject { get; internal set; }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public enum FillMethod { Horizontal, Vertical }

        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
        public FillMethod fillMethod;
        public int fillOrigin;
        float fill = 1;

        public float fillAmount
        {
            get => fill;
            set => fill = Mathf.Clamp(value, 0, 1);
        }
    }
}

namespace UnityEngine.Experimental.Rendering.Universal
{
    public class Light2D : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public float pointLightOuterRadius = 1;
    }
}
