// Stand-in for UnityEngine.Object: the base of every engine object, with the engine's null
// comparison for destroyed objects, Instantiate, Destroy, DontDestroyOnLoad and FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool _destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a._destroyed;
            bool bNull = (object)b == null || b._destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return this == (other as Object);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static void Destroy(Object obj)
        {
            if ((object)obj != null)
            {
                Engine._pendingDestroys.Add(obj);
            }
        }

        /// <summary>
        /// Marks any object, even one with a parent, while Unity keeps only root objects across a
        /// load and warns otherwise.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go._keepOnLoad = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                foreach (Component c in go._components)
                {
                    if (type.IsInstanceOfType(c))
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Copies the whole hierarchy with every component's fields; references that lead inside
        /// the copied hierarchy point at the copy. Awake and OnEnable run on the copies at once.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            List<GameObject> sources = new List<GameObject>();
            source.Collect(sources);
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            foreach (GameObject go in sources)
            {
                // MemberwiseClone copies every field, private and non-serialized ones included,
                // whereas Unity's Instantiate copies only serialized fields. Lists and arrays
                // whose elements are not engine objects stay shared with the original here.
                map[go] = (Object)go.MemberwiseClone();
                foreach (Component c in go._components)
                {
                    map[c] = (Object)c.MemberwiseClone();
                }
            }
            List<GameObject> copies = new List<GameObject>();
            foreach (GameObject go in sources)
            {
                GameObject copy = (GameObject)map[go];
                copy._prefab = false;
                copy._keepOnLoad = false;
                copy._components = new List<Component>();
                foreach (Component c in go._components)
                {
                    Component cc = (Component)map[c];
                    RemapFields(cc, map);
                    cc.Cloned();
                    copy._components.Add(cc);
                }
                copies.Add(copy);
            }
            GameObject root = (GameObject)map[source];
            root.name = source.name + "(Clone)";
            root.transform._parent = null;
            root.transform.position = position;
            root.transform.rotation = rotation;
            Engine._scene.AddRange(copies);
            foreach (GameObject copy in copies)
            {
                if (copy.activeInHierarchy)
                {
                    foreach (Component c in copy._components)
                    {
                        Engine.Wake(c);
                    }
                }
            }
            return (T)map[original];
        }

        static void RemapFields(object target, Dictionary<Object, Object> map)
        {
            for (Type t = target.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(target, Remap(f.GetValue(target), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out Object copy) ? copy : obj;
            }
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            return value;
        }
    }
}
