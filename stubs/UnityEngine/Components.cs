// Stand-in for Unity's built-in components and assets (Renderer, Material, TextMesh, GUIText, AudioSource,
// Camera, Collider): nothing is drawn or heard; they hold what a frame would show and print the sounds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }

    public class AudioClip : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        internal Material() { }

        public Material(Material source) { values = new Dictionary<string, object>(source.values); }

        public void SetTexture(string propertyName, Texture texture) => values[propertyName] = texture;
        public void SetFloat(string propertyName, float value) => values[propertyName] = value;
        public void SetColor(string propertyName, Color color) => values[propertyName] = color;

        public Texture GetTexture(string propertyName) => values.GetValueOrDefault(propertyName) as Texture;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();

        internal override Component Copy()
        {
            var copy = (Renderer)base.Copy();
            copy.material = new Material(material);
            return copy;
        }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class GUIText : Behaviour
    {
        public string text;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 480 by 800, while Unity reports the actual display size.
        /// </summary>
        public static int width = 480, height = 800;
    }

    // Orthographic, looking along its forward (z) axis.
    public class Camera : Behaviour
    {
        public float orthographicSize = 1;

        /// <summary>
        /// The first active object with a Camera counts as main, whereas Unity uses the camera
        /// tagged MainCamera.
        /// </summary>
        public static Camera main => GameObject.all.Find(g => g.activeInHierarchy && g.GetComponent<Camera>())?.GetComponent<Camera>();

        float HalfWidth => orthographicSize * Screen.width / Screen.height;

        public Vector3 ViewportToWorldPoint(Vector3 p) =>
            transform.TransformPoint((p.x * 2 - 1) * HalfWidth, (p.y * 2 - 1) * orthographicSize, p.z);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var local = transform.InverseTransformPoint(p);
            return new Vector3((local.x / HalfWidth + 1) / 2 * Screen.width, (local.y / orthographicSize + 1) / 2 * Screen.height, local.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            var origin = ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, 0));
            return new Ray(origin, transform.TransformPoint(0, 0, 1) - transform.position);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit { }

    // A box of the given size around the object's position, not turned with it.
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Live => enabled && gameObject.inScene && gameObject.activeInHierarchy;

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            // hitInfo stays empty, while Unity fills in the hit point and distance.
            hitInfo = default;
            if (!Live) return false;
            var c = transform.position;
            float near = 0, far = maxDistance;
            float[] o = { ray.origin.x - c.x, ray.origin.y - c.y, ray.origin.z - c.z };
            float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] half = { size.x / 2, size.y / 2, size.z / 2 };
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0)
                {
                    if (Math.Abs(o[i]) > half[i]) return false;
                    continue;
                }
                float t1 = (-half[i] - o[i]) / d[i], t2 = (half[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far;
        }

        internal bool Overlaps(Collider other)
        {
            var a = transform.position;
            var b = other.transform.position;
            return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2
                && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2
                && Math.Abs(a.z - b.z) < (size.z + other.size.z) / 2;
        }
    }
}
