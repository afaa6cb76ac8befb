// Stand-ins for UnityEngine.Component, Behaviour, MonoBehaviour, Transform and RectTransform.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject
        {
            get { return _gameObject; }
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual void Cloned()
        {
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool _awoken;
        internal bool _started;

        internal override void Cloned()
        {
            _awoken = false;
            _started = false;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(this, routine);
            if (c.Step())
            {
                Engine._coroutines.Add(c);
            }
            return c;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }
    }

    public class Transform : Component
    {
        internal Vector3 _position;
        internal Transform _parent;
        internal List<Transform> _children = new List<Transform>();
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>World position; children move along with it.</summary>
        public Vector3 position
        {
            get { return _position; }
            set { Shift(value - _position); }
        }

        public Vector3 localPosition
        {
            get { return _parent == null ? _position : _position - _parent._position; }
            set { position = _parent == null ? value : _parent._position + value; }
        }

        public Transform parent
        {
            get { return _parent; }
        }

        /// <summary>Keeps the world position, as the engine's SetParent does by default.</summary>
        public void SetParent(Transform newParent)
        {
            if (_parent != null)
            {
                _parent._children.Remove(this);
            }
            _parent = newParent;
            if (newParent != null)
            {
                newParent._children.Add(this);
                if (newParent.gameObject._prefab)
                {
                    Engine.Prefab(gameObject);
                }
            }
        }

        void Shift(Vector3 delta)
        {
            _position = _position + delta;
            foreach (Transform child in _children)
            {
                child.Shift(delta);
            }
        }

        internal void MoveTo(Transform other)
        {
            other._gameObject = _gameObject;
            other._position = _position;
            other.rotation = rotation;
            other.localScale = localScale;
            other._children = _children;
            foreach (Transform child in _children)
            {
                child._parent = other;
            }
            other._parent = _parent;
            if (_parent != null)
            {
                _parent._children[_parent._children.IndexOf(this)] = other;
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
