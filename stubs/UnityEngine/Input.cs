// Stand-in for Unity's UnityEngine (input and picking): Input and Touch (set by the host through
// Host.Touch), LayerMask (Host.Layers), and Physics.Raycast against box colliders.
using System;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static Touch? current, next;

        /// <summary>1 in the frame after Host.Touch, else 0.</summary>
        public static int touchCount => current.HasValue ? 1 : 0;

        public static Touch GetTouch(int index) =>
            index == 0 && current.HasValue ? current.Value : throw new ArgumentOutOfRangeException(nameof(index), "Index out of bounds.");

        /// <summary>Where the last Host.Touch was.</summary>
        public static Vector3 mousePosition { get; internal set; }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int intVal) => new LayerMask { value = intVal };

        /// <summary>From Host.Layers; -1 when unknown.</summary>
        public static int NameToLayer(string layerName) => layerName != null && Host.Layers.TryGetValue(layerName, out int layer) ? layer : -1;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest (along +z) enabled BoxCollider on an object active in the hierarchy whose
        /// layer is in layerMask and whose box holds the ray's x, y.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = new RaycastHit();
            foreach (GameObject go in Host.objects)
            {
                if (!go.activeInHierarchy || go.layer < 0 || go.layer > 31 || (layerMask & (1 << go.layer)) == 0)
                    continue;
                foreach (Component c in go.components)
                {
                    if (!(c is BoxCollider box) || box.destroyed || !box.enabled)
                        continue;
                    Vector3 mid = go.transform.position + box.center, half = box.size * 0.5f;
                    float distance = Math.Max(0f, mid.z - half.z - ray.origin.z);
                    if (Math.Abs(ray.origin.x - mid.x) > half.x || Math.Abs(ray.origin.y - mid.y) > half.y
                        || mid.z + half.z < ray.origin.z || distance > maxDistance || (hit.collider is not null && distance >= hit.distance))
                        continue;
                    hit = new RaycastHit { collider = box, distance = distance, point = ray.origin + new Vector3(0, 0, distance) };
                }
            }
            return hit.collider is not null;
        }
    }
}
