// Stand-in for the Unity engine's UnityEngine.Object and GameObject: named objects that compare equal
// to null once destroyed, the object tree, and Instantiate/Destroy as the scripts in src/ call them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public string name
        {
            get { return this is Component component ? component.gameObject.name : objectName; }
            // Setting name on a component stores a value the getter never reads, so the name does
            // not change; in Unity it renames the component's game object.
            set { objectName = value; }
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        private static bool IsNull(Object o)
        {
            return o is null || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Copies the whole hierarchy of original, pointing references into it at the copies.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, null, copies);
            foreach (Component component in copies.Values.OfType<Component>())
            {
                for (System.Type type = component.GetType(); type != null; type = type.BaseType)
                {
                    foreach (var field in type.GetFields(Inspector.Fields | System.Reflection.BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(component);
                        // Only Object fields and Object[] arrays are pointed at the copies here;
                        // List fields are not remapped, whereas Unity also remaps references
                        // inside serialized lists.
                        if (value is Object reference && copies.TryGetValue(reference, out Object mapped))
                        {
                            field.SetValue(component, mapped);
                        }
                        else if (value is Object[] array)
                        {
                            var remapped = (Object[])array.Clone();
                            for (int i = 0; i < remapped.Length; i++)
                            {
                                if (remapped[i] is Object item && copies.TryGetValue(item, out Object mappedItem))
                                {
                                    remapped[i] = mappedItem;
                                }
                            }
                            field.SetValue(component, remapped);
                        }
                    }
                }
            }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // The clone's root is always activated here, while Unity gives the clone the same
            // active state as the original.
            copy.SetActive(true);
            return copy;
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.SetActive(source.activeSelf);
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                Component clone = component.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                copies[component] = clone;
            }
            for (int i = 0; i < source.transform.childCount; i++)
            {
                CopyTree(source.transform.GetChild(i).gameObject, copy.transform, copies);
            }
            return copy;
        }

        /// <summary>
        /// Destroys the object and its children at the end of the frame.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            // Only a game object can be passed and there is no delay argument; Unity's Destroy
            // also takes components and a delay in seconds.
            Engine.pendingDestroy.Add(obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal bool IsLive
        {
            get { return !destroyed && activeInHierarchy; }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.OfType<T>().ToArray();
        }

        public bool CompareTag(string other)
        {
            return tag == other;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(o => o.IsLive && o.tag == tag);
        }
    }
}
