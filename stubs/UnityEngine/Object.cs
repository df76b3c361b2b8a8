// Stand-in for the Unity engine, not Unity itself: objects, components and transforms, written from
// the calls that the game's scripts make. A GameObject is a prefab until Engine.Add or Instantiate
// puts it in the scene.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object is == null and false, as in the engine.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>
        /// Copies a GameObject with its children and components into the scene. Field values are
        /// copied; references to objects inside the copy point into the copy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var root = Copy(((GameObject)(Object)original).transform, map);
            foreach (var copy in map.Values)
            {
                Remap(copy, map);
            }
            root.parentT = null;
            root.position = position;
            root.rotation = rotation;
            Engine.Add(root.gameObject);
            return (T)map[original];
        }

        public static void Destroy(Object obj) => Destroy(obj, 0);

        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);

        internal virtual void OnCopied() { }

        static Transform Copy(Transform t, Dictionary<Object, Object> map)
        {
            var go = (GameObject)Clone(t.gameObject, map);
            go.components = t.gameObject.components.Select(c => (Component)Clone(c, map)).ToList();
            var copy = (Transform)map[t];
            copy.children = t.children.Select(c => Copy(c, map)).ToList();
            return copy;
        }

        static Object Clone(Object o, Dictionary<Object, Object> map)
        {
            var copy = (Object)o.MemberwiseClone();
            copy.OnCopied();
            return map[o] = copy;
        }

        static void Remap(Object o, Dictionary<Object, Object> map)
        {
            for (var type = o.GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = f.GetValue(o);
                    if (value is Object r && map.TryGetValue(r, out var inCopy))
                    {
                        f.SetValue(o, inCopy);
                    }
                    else if (value is Object[] array)
                    {
                        var items = (Object[])array.Clone();
                        for (int i = 0; i < items.Length; i++)
                        {
                            if (!(items[i] is null) && map.TryGetValue(items[i], out var item))
                            {
                                items[i] = item;
                            }
                        }
                        f.SetValue(o, items);
                    }
                }
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        internal List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool inScene;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public bool activeInHierarchy => activeSelf && (!transform.parentT || transform.parentT.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>This object's and its active children's components of that type.</summary>
        public T[] GetComponentsInChildren<T>() =>
            Engine.Tree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (inScene)
            {
                Engine.Send(c, "Awake");
            }
            return c;
        }

        /// <summary>The first active object in the scene with this tag, or null.</summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Runs the routine to its first yield; the frame loop resumes it.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

        internal override void OnCopied() => started = false;
    }

    /// <summary>Position and rotation are kept relative to the parent, so children follow it.</summary>
    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        Vector3 localPosition;
        Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => parentT;
            set
            {
                var p = position;
                var r = rotation;
                parentT?.children.Remove(this);
                parentT = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get => parentT ? parentT.position + parentT.rotation * localPosition : localPosition;
            set => localPosition = parentT ? Quaternion.Inverse(parentT.rotation) * (value - parentT.position) : value;
        }

        public Quaternion rotation
        {
            get => parentT ? parentT.rotation * localRotation : localRotation;
            set => localRotation = parentT ? Quaternion.Inverse(parentT.rotation) * value : value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        /// <summary>Turns the object about z so that its y axis points along the value.</summary>
        public Vector3 up
        {
            set => rotation = Quaternion.Euler(new Vector3(0, 0, System.MathF.Atan2(-value.x, value.y) * Mathf.Rad2Deg));
        }

        /// <summary>Moves in the object's own rotation.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;
    }
}
