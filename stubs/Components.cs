// Stand-ins for UnityEngine's Animator (parameters, and looping clips whose events call functions
// on its object), Sprite, SpriteRenderer, ParticleSystem, AudioSource, Canvas and Collider2D (a
// circle that sends trigger messages while it overlaps another).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<string, object> _parameters = new Dictionary<string, object>();
        Dictionary<string, Clip> _clips = new Dictionary<string, Clip>();

        class Clip
        {
            public float length, time;
            public (float time, string function)[] events;
        }

        public void SetBool(string name, bool value)
        {
            _parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            return _parameters.TryGetValue(name, out object v) && v is bool b && b;
        }

        public void SetInteger(string name, int value)
        {
            _parameters[name] = value;
        }

        public int GetInteger(string name)
        {
            return _parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
        }

        /// <summary>Host: while the bool parameter is true, a clip of this length loops and its
        /// events call their function on this object.</summary>
        public void AddClip(string boolParameter, float length, params (float time, string function)[] events)
        {
            _clips[boolParameter] = new Clip { length = length, events = events };
        }

        void Update()
        {
            foreach (KeyValuePair<string, Clip> entry in _clips)
            {
                Clip clip = entry.Value;
                if (!GetBool(entry.Key))
                {
                    clip.time = 0;
                    continue;
                }
                float from = clip.time;
                clip.time += Time.deltaTime;
                foreach ((float time, string function) e in clip.events)
                {
                    if ((e.time > from && e.time <= clip.time) || (e.time <= clip.time - clip.length))
                    {
                        Engine.SendToObject(gameObject, e.function);
                    }
                }
                if (clip.time >= clip.length)
                {
                    clip.time -= clip.length;
                }
            }
        }

        internal override void Cloned()
        {
            base.Cloned();
            _parameters = new Dictionary<string, object>(_parameters);
            Dictionary<string, Clip> clips = new Dictionary<string, Clip>();
            foreach (KeyValuePair<string, Clip> entry in _clips)
            {
                clips[entry.Key] = new Clip { length = entry.Value.length, events = entry.Value.events };
            }
            _clips = clips;
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
        }

        public void Stop()
        {
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public int playCount;

        public void Play()
        {
            playCount++;
        }
    }

    public class Canvas : Behaviour, UI.IRectTransformOwner
    {
    }

    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;

        internal bool Overlaps(Collider2D other)
        {
            float dx = transform.position.x - other.transform.position.x;
            float dy = transform.position.y - other.transform.position.y;
            float reach = radius + other.radius;
            return dx * dx + dy * dy <= reach * reach;
        }
    }
}
