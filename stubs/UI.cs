// Stand-ins for UnityEngine.UI (Button, Image, Text, Slider) and UnityEngine.Events (UnityAction,
// UnityEvent). A UI object's transform is a RectTransform.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    internal interface IRectTransformOwner
    {
    }

    public class Button : Behaviour, IRectTransformOwner
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class Image : Behaviour, IRectTransformOwner
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Behaviour, IRectTransformOwner
    {
        public string text = "";
    }

    public class Slider : Behaviour, IRectTransformOwner
    {
        /// <summary>
        /// A plain field with no clamping, while Unity's Slider clamps value to its range.
        /// </summary>
        public float value;
        public float maxValue = 1;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            _listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in _listeners.ToArray())
            {
                call();
            }
        }
    }
}
