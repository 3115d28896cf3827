// A stand-in for the Unity engine: objects, components, behaviours and coroutines, with just the
// members that the scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

#pragma warning disable CS0660, CS0661 // == as in Unity; Equals stays by reference
namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null, as in Unity.
        static bool IsNull(Object o) => (object)o == null || o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        // Copies the object with its children and components, and points the copies' fields that
        // referred inside the original at the matching copies.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, copies);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Object o in copies.Values)
            {
                if (o is Component c)
                {
                    Relink(c, copies);
                }
            }
            foreach (Object o in copies.Values)
            {
                Engine.Send(o as MonoBehaviour, "Awake");
            }
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.rotation = original.transform.rotation;
            foreach (Component component in original.components)
            {
                if (component is Transform)
                {
                    continue;
                }
                // MemberwiseClone copies every field, private and unserialized ones too, and
                // shares any list or other reference it holds with the original; Unity's
                // Instantiate copies only serialized fields and gives the copy its own lists.
                var c = (Component)component.MemberwiseClone();
                c.gameObject = copy;
                if (c is MonoBehaviour m)
                {
                    m.started = false;
                }
                copy.components.Add(c);
                copies[component] = c;
            }
            foreach (Transform child in original.transform.children)
            {
                Transform childCopy = Copy(child.gameObject, copies).transform;
                childCopy.parent = copy.transform;
                copy.transform.children.Add(childCopy);
            }
            return copy;
        }

        static void Relink(Component c, Dictionary<Object, Object> copies)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    // Only fields holding a single Object or an Object[] are relinked; a List of
                    // objects in a copy still points into the original, whereas Unity remaps
                    // references inside serialized lists as well.
                    if (value is Object o && copies.TryGetValue(o, out Object copy))
                    {
                        f.SetValue(c, copy);
                    }
                    else if (value is Object[] array)
                    {
                        var relinked = (Object[])array.Clone();
                        for (int i = 0; i < relinked.Length; i++)
                        {
                            if ((object)relinked[i] != null && copies.TryGetValue(relinked[i], out Object item))
                            {
                                relinked[i] = item;
                            }
                        }
                        f.SetValue(c, relinked);
                    }
                }
            }
        }

        // Takes effect at the end of the frame; the children go with the object.
        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            // Anything but a GameObject is ignored, so destroying a component does nothing here,
            // unlike Unity, which removes it from its object.
            if (obj is GameObject gameObject)
            {
                Engine.destroys.Add((gameObject, Engine.clock + t));
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        // Stand-in only: a prefab the host builds stays out of the frame loop until copied.
        public bool isPrefab;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (!isPrefab)
            {
                Engine.Send(c as MonoBehaviour, "Awake");
            }
            return c;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array here, unlike Unity, which throws.
            return Engine.objects.FindAll(o => o.tag == tag && !o.isPrefab && !o.destroyed).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs to the first yield at once.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            coroutine.Advance();
            return coroutine;
        }

        // Runs the method of that name; only StopCoroutine with the same name stops it.
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Coroutine coroutine = StartCoroutine((IEnumerator)method.Invoke(this, null));
            coroutine.methodName = methodName;
            return coroutine;
        }

        public void StopCoroutine(string methodName)
        {
            Engine.coroutines.RemoveAll(c => c.owner == this && c.methodName == methodName);
        }

        public void StopAllCoroutines()
        {
            Engine.coroutines.RemoveAll(c => c.owner == this);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal double wake;
        internal int frame;

        // Runs to the next yield and waits for the time it asks, or for the next frame.
        internal void Advance()
        {
            if (!routine.MoveNext())
            {
                return;
            }
            // Any yielded value other than WaitForSeconds, a Coroutine included, waits just one
            // frame here; Unity waits for a yielded coroutine to finish.
            wake = Engine.clock + (routine.Current is WaitForSeconds w ? w.seconds : 0);
            frame = Engine.frameCount;
            Engine.coroutines.Add(this);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // A child keeps its position relative to its parent; rotation and scale are its own.
    public class Transform : Component
    {
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        // Moves along the object's own axes.
        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        // Keeps the world position.
        public void SetParent(Transform p)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            position = world;
        }
    }
}
