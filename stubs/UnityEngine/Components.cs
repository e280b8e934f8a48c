// A plain stand-in for the Unity engine, not Unity itself: renderer, animation, sound and UI parts
// keep their values and print what a player would see or hear; nothing is drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Animator : Behaviour
    {
        Dictionary<string, object> values = new Dictionary<string, object>();

        internal override void Copied()
        {
            values = new Dictionary<string, object>(values);
        }

        public void SetInteger(string name, int value)
        {
            Set(name, value);
        }

        public void SetBool(string name, bool value)
        {
            Set(name, value);
        }

        public void SetTrigger(string name)
        {
            values[name] = true;
            Host.Print("animation " + this.name + " " + name);
        }

        public int GetInteger(string name)
        {
            return values.TryGetValue(name, out object value) ? (int)value : 0;
        }

        public bool GetBool(string name)
        {
            return values.TryGetValue(name, out object value) && (bool)value;
        }

        void Set(string name, object value)
        {
            if (!values.TryGetValue(name, out object old) || !old.Equals(value))
            {
                values[name] = value;
                Host.Print("animation " + this.name + " " + name + " = " + value);
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Host.Print("sound " + name);
        }

        public void Stop()
        {
            isPlaying = false;
            Host.Print("sound " + name + " stopped");
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        string shown = "";

        public string text
        {
            get { return shown; }
            set
            {
                if (value != shown)
                {
                    shown = value;
                    Host.Print("text " + name + ": " + value);
                }
            }
        }
    }

    public class Slider : Component
    {
        public float value;
    }
}
