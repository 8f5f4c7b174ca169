// Stand-in for the Unity engine: layers, box colliders, raycasts and a plain top-down camera.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 } };

        public static int NameToLayer(string layerName)
        {
            // An unknown name gets a new layer number above 7 on first use in this stub, unlike
            // Unity, which returns -1 for a layer that is not defined.
            if (!layers.TryGetValue(layerName, out int layer))
            {
                layer = layers[layerName] = Math.Max(7, layers.Values.Max()) + 1;
            }
            return layer;
        }

        public static int GetMask(params string[] layerNames)
        {
            return layerNames.Aggregate(0, (mask, n) => mask | 1 << NameToLayer(n));
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            float n = MathF.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z);
            this.origin = origin;
            this.direction = n > 0 ? direction * (1 / n) : direction;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public static class Physics
    {
        // The nearest axis-aligned box (transform.position + center, size) of an active object on
        // a layer in the mask that the ray enters within maxDistance.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>().Where(b => (layerMask & 1 << b.gameObject.layer) != 0))
            {
                Vector3 c = box.transform.position + box.center;
                float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
                float[] lo = { c.x - box.size.x / 2, c.y - box.size.y / 2, c.z - box.size.z / 2 };
                float[] hi = { c.x + box.size.x / 2, c.y + box.size.y / 2, c.z + box.size.z / 2 };
                float near = 0, far = maxDistance;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (d[i] == 0)
                    {
                        far = o[i] < lo[i] || o[i] > hi[i] ? -1 : far;
                        continue;
                    }
                    float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                // A ray starting inside a box hits it at distance 0 here, whereas Unity's Raycast
                // does not report colliders the ray starts in.
                if (near <= far && near < hitInfo.distance)
                {
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * near, distance = near, collider = box };
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            // The first active camera found, unlike Unity, which picks the camera tagged
            // MainCamera.
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(); }
        }

        // Looks straight down from height 10: screen x, y lie over world x, z.
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(new Vector3(position.x, 10, position.y), new Vector3(0, -1, 0));
        }
    }
}
