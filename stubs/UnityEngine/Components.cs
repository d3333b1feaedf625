// Stand-in for the Unity engine's built-in components (UnityEngine): the camera's top-down
// projection, colliders and raycasts, trigger contacts, the animator with its clips and events,
// and the plain renderers, which draw nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A top-down orthographic camera: x and z of the world map to the screen.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); }
        }

        float k { get { return Screen.height / (2 * orthographicSize); } }

        /// <summary>
        /// This stub ignores the camera's rotation and projection, mapping world x and z straight
        /// to the screen, whereas Unity projects through the camera's own orientation.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(Screen.width / 2f + (p.x - c.x) * k, Screen.height / 2f + (p.z - c.z) * k, c.y - p.y);
        }

        public Ray ScreenPointToRay(Vector3 s)
        {
            Vector3 c = transform.position;
            return new Ray(new Vector3(c.x + (s.x - Screen.width / 2f) / k, c.y, c.z + (s.y - Screen.height / 2f) / k), Vector3.down);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public Transform transform { get { return collider.transform; } }
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;
        public Vector3 center;

        internal Vector3 worldCenter { get { return transform.position + Vector3.Scale(center, Scale); } }

        internal Vector3 Scale
        {
            get
            {
                Vector3 s = Vector3.one;
                for (Transform t = transform; t != null; t = t.parent) s = Vector3.Scale(s, t.localScale);
                return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            }
        }

        internal abstract Vector3 extents { get; }
        internal abstract float? Cast(Ray ray);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 extents { get { return Vector3.Scale(size, Scale) / 2; } }

        /// <summary>
        /// This box is axis-aligned and ignores rotation, which Unity applies; a ray starting
        /// inside it hits at distance 0, while Unity's raycast misses a collider containing its
        /// origin.
        /// </summary>
        internal override float? Cast(Ray ray)
        {
            Vector3 min = worldCenter - extents, max = worldCenter + extents;
            float near = 0, far = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return null;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : (float?)null;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        float worldRadius { get { Vector3 s = Scale; return radius * Math.Max(s.x, Math.Max(s.y, s.z)); } }
        internal override Vector3 extents { get { return Vector3.one * worldRadius; } }

        /// <summary>
        /// A ray starting inside the sphere hits at distance 0 here, while Unity's raycast does not
        /// detect a collider that contains its origin.
        /// </summary>
        internal override float? Cast(Ray ray)
        {
            Vector3 m = ray.origin - worldCenter;
            float b = Vector3.Dot(m, ray.direction), c = Vector3.Dot(m, m) - worldRadius * worldRadius;
            float disc = b * b - c;
            if (disc < 0 || (c > 0 && b > 0)) return null;
            return Math.Max(0, -b - (float)Math.Sqrt(disc));
        }
    }

    public static class Physics
    {
        static HashSet<(int, int)> touching = new HashSet<(int, int)>();

        static IEnumerable<Collider> Colliders()
        {
            return Object.FindObjectsOfType<Collider>();
        }

        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            float best = float.MaxValue;
            foreach (Collider c in Colliders())
            {
                float? d = c.Cast(ray);
                if (d.HasValue && d.Value < best)
                {
                    best = d.Value;
                    hit = new RaycastHit { collider = c, point = ray.origin + ray.direction * d.Value };
                }
            }
            return hit.collider != null;
        }

        internal static void MouseDown()
        {
            Camera cam = Camera.main;
            if (cam != null && Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
                Engine.SendMessage(hit.collider.gameObject, "OnMouseDown");
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.worldCenter - b.worldCenter;
            if (a is SphereCollider && b is SphereCollider) return d.magnitude <= a.extents.x + b.extents.x;
            Vector3 e = a.extents + b.extents;
            return Math.Abs(d.x) <= e.x && Math.Abs(d.y) <= e.y && Math.Abs(d.z) <= e.z;
        }

        /// <summary>Two colliders, one a trigger, that begin to overlap send OnTriggerEnter to both.</summary>
        internal static void Contacts()
        {
            var now = new HashSet<(int, int)>();
            var enters = new List<(Collider, Collider)>();
            Collider[] all = Colliders().ToArray();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    // Pairs here need no Rigidbody, which Unity requires on one of them, and only
                    // OnTriggerEnter is sent, never OnTriggerStay or OnTriggerExit.
                    if (!a.isTrigger && !b.isTrigger || a.gameObject == b.gameObject || !Overlap(a, b)) continue;
                    var key = (Math.Min(a.id, b.id), Math.Max(a.id, b.id));
                    now.Add(key);
                    if (!touching.Contains(key)) enters.Add((a, b));
                }
            touching = now;
            foreach (var (a, b) in enters)
            {
                if (a.gameObject.activeInHierarchy) Engine.SendMessage(a.gameObject, "OnTriggerEnter", b);
                if (b.gameObject.activeInHierarchy) Engine.SendMessage(b.gameObject, "OnTriggerEnter", a);
            }
        }
    }

    /// <summary>An animation: its length, whether it loops, and the script methods it calls at
    /// given times.</summary>
    public class AnimationClip
    {
        public readonly string name;
        public readonly float length;
        public readonly bool loop;
        public readonly (string method, float time)[] events;

        public AnimationClip(string name, float length, bool loop = false, params (string method, float time)[] events)
        {
            this.name = name;
            this.length = length;
            this.loop = loop;
            this.events = events;
        }
    }

    interface ITick
    {
        void Tick();
    }

    public class Animator : Behaviour, ITick
    {
        public List<AnimationClip> clips = new List<AnimationClip>();
        public float speed = 1;
        [NonSerialized] AnimationClip current;
        [NonSerialized] float time;
        [NonSerialized] Dictionary<string, bool> bools = new Dictionary<string, bool>();

        string playing { get { return current == null ? null : current.name; } }

        public void Play(string stateName)
        {
            current = clips.FirstOrDefault(c => c.name == stateName);
            time = 0;
        }

        /// <summary>
        /// This stub plays the clip named like the bool when it is set true and stops it when set
        /// false; Unity's SetBool only sets a parameter for the controller's transitions.
        /// </summary>
        public void SetBool(string name, bool value)
        {
            bools[name] = value;
            if (value && playing != name) Play(name);
            if (!value && playing == name) current = null;
        }

        public void Tick()
        {
            float end = time + Time.deltaTime * speed;
            while (current != null)
            {
                AnimationClip clip = current;
                bool atEnd = end >= clip.length;
                float stop = Math.Min(end, clip.length);
                foreach (var e in clip.events)
                    if (e.time >= time && (e.time < stop || atEnd && e.time <= stop)) Engine.SendMessage(gameObject, e.method);
                if (current != clip) return;
                if (!atEnd) { time = end; return; }
                if (!(clip.loop || bools.TryGetValue(clip.name, out bool on) && on) || clip.length <= 0) { current = null; return; }
                end -= clip.length;
                time = 0;
            }
        }
    }

    [Serializable]
    public class Material
    {
        public List<string> names = new List<string>();
        public List<Color> colors = new List<Color>();

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public Color GetColor(string name)
        {
            int i = names.IndexOf(name);
            return i < 0 ? Color.white : colors[i];
        }

        public void SetColor(string name, Color value)
        {
            int i = names.IndexOf(name);
            if (i < 0) { names.Add(name); colors.Add(value); }
            else colors[i] = value;
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];

        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, value); }
        }

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class Projector : Behaviour
    {
        public float orthographicSize;
    }

    /// <summary>Draws nothing; with a lifetime it destroys its object when done, as Unity's stop
    /// action Destroy does.</summary>
    public class ParticleSystem : Component, ITick
    {
        public float lifetime;
        [NonSerialized] float age;

        public void Tick()
        {
            age += Time.deltaTime;
            if (lifetime > 0 && age >= lifetime) Destroy(gameObject);
        }
    }
}
