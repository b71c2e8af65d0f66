// Stand-in for the Unity engine (not Unity itself): bodies, colliders, collisions, the point query
// and the camera. No physics simulation: collisions come from the host through SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float mass { get; set; } = 1f;
        public bool simulated { get; set; } = true;
        public RigidbodyType2D bodyType { get; set; }
        /// <summary>
        /// Only Impulse changes velocity here; ForceMode2D.Force does nothing, while Unity applies
        /// that force over the next physics step.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (mode == ForceMode2D.Impulse)
            {
                velocity += force / mass;
            }
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
        internal virtual bool Contains(Vector2 point) { return false; }
        internal Vector2 Local(Vector2 point)
        {
            Vector2 d = point - ((Vector2)transform.position + offset);
            double a = -transform.eulerAngles.z * Math.PI / 180.0;
            return new Vector2((float)(d.x * Math.Cos(a) - d.y * Math.Sin(a)), (float)(d.x * Math.Sin(a) + d.y * Math.Cos(a)));
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);
        internal override bool Contains(Vector2 point)
        {
            Vector2 p = Local(point);
            return Math.Abs(p.x) <= size.x * Math.Abs(transform.localScale.x) / 2f && Math.Abs(p.y) <= size.y * Math.Abs(transform.localScale.y) / 2f;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal override bool Contains(Vector2 point)
        {
            return Local(point).magnitude <= radius * Math.Max(Math.Abs(transform.localScale.x), Math.Abs(transform.localScale.y));
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 normal { get; private set; }
        public ContactPoint2D(Vector2 normal) { this.normal = normal; }
    }

    public class Collision2D
    {
        // Host step: the host's physics part reports a collision with the other object.
        public Collision2D(GameObject other, Vector2 relativeVelocity, params Vector2[] normals)
        {
            gameObject = other;
            this.relativeVelocity = relativeVelocity;
            contacts = normals.Select(n => new ContactPoint2D(n)).ToArray();
        }
        public GameObject gameObject { get; private set; }
        public Transform transform { get { return gameObject.transform; } }
        public ContactPoint2D[] contacts { get; private set; }
        public Vector2 relativeVelocity { get; private set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class LayerMask
    {
        /// <summary>
        /// Layer names come from this fixed table, while Unity reads them from the project's
        /// settings.
        /// </summary>
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }, { "PanelGame", 8 }
        };
        public static int NameToLayer(string layerName) { return layers.TryGetValue(layerName, out int l) ? l : -1; }
        public static int GetMask(params string[] layerNames)
        {
            return layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (mask, l) => mask | (1 << l));
        }
    }

    public static class Physics2D
    {
        // A point query: the first active box or circle collider on a layer in the mask that
        // holds the point.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            // The direction and distance are ignored; Unity casts a ray from origin along the
            // direction for up to that distance.
            foreach (GameObject go in EngineHost.objects.ToArray())
            {
                if (go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0)
                {
                    foreach (Collider2D c in go.components.OfType<Collider2D>())
                    {
                        if (c.enabled && c.Contains(origin))
                        {
                            return new RaycastHit2D { collider = c };
                        }
                    }
                }
            }
            return new RaycastHit2D();
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public float aspect { get { return Screen.width / (float)Screen.height; } }
        public static Camera main
        {
            get
            {
                return EngineHost.objects.Where(go => go.tag == "MainCamera" && go.activeInHierarchy)
                    .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }
        // Orthographic: pixels to world units around the camera's position.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2f * orthographicSize / Screen.height;
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x - Screen.width / 2f) * unit, p.y + (position.y - Screen.height / 2f) * unit, p.z + position.z);
        }
    }
}
