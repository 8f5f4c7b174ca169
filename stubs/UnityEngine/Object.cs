// Stand-in for the Unity engine: objects, components, transforms and the scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public string name
        {
            get { return this is Component c ? c.gameObject.name : objectName; }
            set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is GameObject go)
            {
                GameObject copy = Copy(go);
                copy.transform.position = go.transform.position;
                copy.transform.rotation = go.transform.rotation;
                return copy as T;
            }
            if (original is Component c)
            {
                return Instantiate(c.gameObject).components[c.gameObject.components.IndexOf(c)] as T;
            }
            T clone = (T)original.MemberwiseClone();
            clone.objectName = original.objectName + "(Clone)";
            return clone;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = Instantiate(original);
            Transform t = clone is GameObject go ? go.transform : (clone as Component)?.transform;
            t.position = position;
            t.rotation = rotation;
            return clone;
        }

        // The copy gets new components with the serialized fields (public or [SerializeField]) of
        // the original's; references to the original or its components point to the copy's.
        private static GameObject Copy(GameObject original)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { layer = original.layer };
            copy.SetActive(original.activeSelf);
            // Only this object's own components are copied; its child objects are not, unlike
            // Unity's Instantiate, which clones the whole hierarchy under the original.
            List<Component> from = original.components;
            for (int i = 1; i < from.Count; i++)
            {
                copy.AddComponent(from[i].GetType());
            }
            for (int i = 1; i < from.Count; i++)
            {
                for (Type t = from[i].GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly)
                        {
                            object value = f.GetValue(from[i]);
                            if (value is GameObject g && g == original)
                            {
                                value = copy;
                            }
                            else if (value is Component c && c.gameObject == original)
                            {
                                value = copy.components[from.IndexOf(c)];
                            }
                            f.SetValue(copy.components[i], value);
                        }
                    }
                }
            }
            return copy;
        }

        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                Frames.destroys.Add(obj);
            }
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            IEnumerable<Object> all = typeof(T) == typeof(GameObject) ? Frames.objects : Frames.components;
            return all.OfType<T>().Where(o => o != null && (o is GameObject g ? g : (o as Component).gameObject).activeInHierarchy).ToArray();
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                foreach (GameObject child in Frames.objects.Where(o => o.transform.parent == go.transform).ToList())
                {
                    DestroyNow(child);
                }
                foreach (Component c in go.components.ToList())
                {
                    DestroyNow(c);
                }
                Frames.objects.Remove(go);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                Frames.components.Remove(c);
            }
        }

        public static bool operator ==(Object a, Object b)
        {
            if ((object)a == null || (object)b == null)
            {
                return ((object)a == null || a.destroyed) && ((object)b == null || b.destroyed);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object exists)
        {
            return exists != null;
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool inScene;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            if (inScene)
            {
                Frames.objects.Add(this);
            }
            AddComponent(typeof(Transform));
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public int layer { get; set; }

        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// Internal in this stub, unlike Unity, where activeInHierarchy is public.
        /// </summary>
        internal bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (inScene)
            {
                Frames.components.Add(c);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// Has no enabled flag in this stub, unlike Unity, so a behaviour cannot be switched off on its
    /// own; Frames runs every MonoBehaviour whose object is active in the hierarchy.
    /// </summary>
    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    // Position and rotation are kept relative to the parent; setting them or the parent keeps
    // the world values, as Unity does (scale is not modelled).
    public class Transform : Component
    {
        private Vector3 localPosition;
        private Quaternion localRotation = Quaternion.identity;
        private Transform parentTransform;

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + Quaternion.Rotate(parent.rotation, localPosition); }
            set { localPosition = parent == null ? value : Quaternion.Rotate(Quaternion.Inverse(parent.rotation), value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : Quaternion.Multiply(parent.rotation, localRotation); }
            set { localRotation = parent == null ? value : Quaternion.Multiply(Quaternion.Inverse(parent.rotation), value); }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        /// <summary>
        /// Always keeps the world position and rotation; Unity's overload that takes
        /// worldPositionStays is absent here.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            parentTransform = newParent;
            position = p;
            rotation = r;
        }
    }
}
