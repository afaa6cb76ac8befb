// Stand-in for UnityEngine.GameObject: name, tag, active state, its components and the scene
// lookups by tag that the scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool _active = true;
        internal bool _prefab;
        internal bool _keepOnLoad;
        internal List<Component> _components = new List<Component>();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            Transform t = new Transform();
            t._gameObject = this;
            _components.Add(t);
            Engine._scene.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)_components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return _active; }
        }

        public bool activeInHierarchy
        {
            get { return _active && (transform._parent == null || transform._parent.gameObject.activeInHierarchy); }
        }

        internal bool InScene
        {
            get { return !_destroyed && !_prefab; }
        }

        /// <summary>
        /// Deactivating runs nothing in this stub, while Unity calls OnDisable on the components
        /// that go inactive.
        /// </summary>
        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            _active = value;
            if (!wasActive && activeInHierarchy && InScene)
            {
                List<GameObject> all = new List<GameObject>();
                Collect(all);
                foreach (GameObject go in all)
                {
                    if (go.activeInHierarchy)
                    {
                        foreach (Component c in go._components)
                        {
                            Engine.Wake(c);
                        }
                    }
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            T c = Activator.CreateInstance<T>();
            c._gameObject = this;
            _components.Add(c);
            if (c is UI.IRectTransformOwner && !(transform is RectTransform))
            {
                RectTransform rect = new RectTransform();
                transform.MoveTo(rect);
                _components[0] = rect;
            }
            if (activeInHierarchy && InScene)
            {
                Engine.Wake(c);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in _components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>
        /// An undefined tag gives an empty array here, while Unity throws for a tag not defined in
        /// the project.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (go.tag == tag)
                {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }

        internal void Collect(List<GameObject> into)
        {
            into.Add(this);
            foreach (Transform child in transform._children)
            {
                child.gameObject.Collect(into);
            }
        }
    }
}
