// Stand-in for the Unity engine: renderers, colliders, camera, audio and the raycast the start screen uses.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        internal Material[] slots = new Material[1];

        public Material material
        {
            get { return slots.Length > 0 ? slots[0] : null; }
            set
            {
                if (slots.Length == 0)
                    slots = new Material[1];
                slots[0] = value;
            }
        }

        /// <summary>
        /// Reading material here returns the same shared slot as sharedMaterial, unlike Unity,
        /// where reading material gives the renderer its own copy.
        /// </summary>
        public Material sharedMaterial
        {
            get { return material; }
            set { material = value; }
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Material[] materials
        {
            get { return (Material[])slots.Clone(); }
            set { slots = (Material[])value.Clone(); }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }

    public class Rigidbody : Component
    {
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class CapsuleCollider : Collider
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;
    }

    public class Animation : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineHost.ActiveObjects())
                {
                    Camera cam = go.GetComponent<Camera>();
                    if (go.tag == "MainCamera" && cam != null)
                        return cam;
                }
                return null;
            }
        }

        public bool orthographic { get; set; }

        public float orthographicSize { get; set; } = 5f;

        public float nearClipPlane { get; set; } = 0.3f;

        /// <summary>
        /// Returns the position unchanged, unlike Unity, which maps screen coordinates into world
        /// space through the camera's projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }

        public Vector3 origin { get; set; }

        public Vector3 direction { get; set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        // Every enabled BoxCollider on an active object of the mask's layers whose box holds the origin in x and y.
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (GameObject go in EngineHost.ActiveObjects())
            {
                // The ray's direction and maxDistance are ignored here, unlike Unity, which casts
                // along the direction up to that distance.
                if ((layerMask & (1 << go.layer)) == 0)
                    continue;
                foreach (BoxCollider box in go.GetComponents<BoxCollider>())
                {
                    Vector3 c = go.transform.position + box.center;
                    if (box.enabled && Mathf.Abs(ray.origin.x - c.x) <= box.size.x / 2f && Mathf.Abs(ray.origin.y - c.y) <= box.size.y / 2f)
                    {
                        RaycastHit hit = new RaycastHit();
                        hit.collider = box;
                        hits.Add(hit);
                    }
                }
            }
            return hits.ToArray();
        }
    }

    public struct LayerMask
    {
        // Only the built-in layers "Default" (0) and "UI" (5).
        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string layerName in layerNames)
            {
                if (layerName == "Default")
                    mask |= 1;
                else if (layerName == "UI")
                    mask |= 1 << 5;
            }
            return mask;
        }
    }
}
