// Stand-in for the Unity engine, not Unity itself: the components and assets that the game's scripts
// call. Nothing is drawn or played: sprites, shaders, colours and sorting orders are plain data, and
// sounds are written to the console.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        public static Shader Find(string name) =>
            shaders.TryGetValue(name, out var s) ? s : shaders[name] = new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader;
    }

    public class Renderer : Component
    {
        public int sortingOrder;
        Material own;

        /// <summary>Each renderer has a material of its own, so a copy gets its own too.</summary>
        public Material material { get => own ??= new Material(); set => own = value; }

        internal override void OnCopied() => own = own is null ? null : new Material { name = own.name, shader = own.shader };
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Canvas : Component
    {
        public bool overrideSorting;
        public int sortingOrder;
    }

    public class AudioSource : Component
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) =>
            Console.WriteLine($"[sound] {clip} at {position}");
    }

    /// <summary>An orthographic camera; the screen is pixelWidth x pixelHeight pixels.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public float pixelWidth = 1080, pixelHeight = 1920;
        public Rect rect = new Rect(0, 0, 1, 1);

        /// <summary>The camera tagged "MainCamera".</summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = orthographicSize, halfWidth = halfHeight * pixelWidth / pixelHeight;
            var c = transform.position;
            return new Vector3(c.x + (position.x / pixelWidth * 2 - 1) * halfWidth,
                c.y + (position.y / pixelHeight * 2 - 1) * halfHeight, c.z + position.z);
        }
    }

    /// <summary>A circle of radius around its object; z is left out, as in 2D physics.</summary>
    public class Collider2D : Component
    {
        public float radius = 0.5f;

        internal bool Overlaps(Collider2D other)
        {
            var d = transform.position - other.transform.position;
            return MathF.Sqrt(d.x * d.x + d.y * d.y) <= radius + other.radius;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public Transform transform => collider ? collider.transform : null;
    }

    public static class Physics2D
    {
        /// <summary>
        /// The nearest collider that the ray meets within distance; colliders that the ray starts
        /// inside are passed over. No hit leaves collider null.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            var dir = new Vector3(direction.x, direction.y, 0).normalized;
            var hit = new RaycastHit2D();
            foreach (var c in Engine.Colliders())
            {
                var p = c.transform.position;
                var to = new Vector3(p.x - origin.x, p.y - origin.y, 0);
                float along = to.x * dir.x + to.y * dir.y, aside = to.x * to.x + to.y * to.y - along * along;
                if (to.magnitude <= c.radius || aside > c.radius * c.radius)
                {
                    continue;
                }
                float d = along - MathF.Sqrt(c.radius * c.radius - aside);
                if (d >= 0 && d <= distance && (hit.collider is null || d < hit.distance))
                {
                    hit = new RaycastHit2D { collider = c, distance = d };
                }
            }
            return hit;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}
