// Stand-in for the Unity engine (not Unity's code): world-aligned box colliders, ray casts against them,
// cameras' rays and the layer names of ProjectSettings/TagManager.asset.
using System;
using System.IO;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    /// <summary>A world-aligned box of the given size about the object's position.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Overlaps(BoxCollider other)
        {
            N.Vector3 gap = N.Vector3.Abs(N.Vector3.Subtract(transform.position, other.transform.position)) * 2;
            N.Vector3 reach = N.Vector3.Add(size, other.size);
            return gap.X < reach.X && gap.Y < reach.Y && gap.Z < reach.Z;
        }

        /// <summary>How far along the ray it enters the box, or null where it misses.</summary>
        internal float? Distance(Ray ray)
        {
            N.Vector3 half = (N.Vector3)size / 2, centre = transform.position;
            N.Vector3 origin = ray.origin, direction = ray.direction;
            N.Vector3 t1 = (centre - half - origin) / direction, t2 = (centre + half - origin) / direction;
            N.Vector3 near = N.Vector3.Min(t1, t2), far = N.Vector3.Max(t1, t2);
            float enter = Math.Max(0, Math.Max(near.X, Math.Max(near.Y, near.Z))), exit = Math.Min(far.X, Math.Min(far.Y, far.Z));
            return enter <= exit ? enter : null;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>The nearest collider of an active object on a layer of the mask.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            foreach (BoxCollider collider in Engine.Active<BoxCollider>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
                if (collider.Distance(ray) is float distance && distance <= maxDistance && (hitInfo.transform == null || distance < hitInfo.distance))
                    hitInfo = new RaycastHit { transform = collider.transform, distance = distance };
            return hitInfo.transform != null;
        }
    }

    public struct LayerMask
    {
        static string[] layers;

        static string[] Layers => layers ??= File.ReadLines(System.IO.Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"))
            .SkipWhile(line => line.Trim() != "layers:").Skip(1).TakeWhile(line => line.TrimStart().StartsWith('-'))
            .Select(line => line.Trim().TrimStart('-').Trim()).ToArray();

        public static int NameToLayer(string layerName) => layerName == "" ? -1 : Array.IndexOf(Layers, layerName);

        public static int GetMask(params string[] layerNames) =>
            layerNames.Select(NameToLayer).Where(layer => layer >= 0).Aggregate(0, (mask, layer) => mask | 1 << layer);
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>From the camera's position through a point of the view (0..1 each way).</summary>
        public Ray ViewportPointToRay(Vector3 position)
        {
            float height = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            var direction = new Vector3((2 * position.x - 1) * height * Screen.width / Screen.height, (2 * position.y - 1) * height, 1);
            return new Ray(transform.position, transform.rotation * direction);
        }
    }
}
