// Stand-in for the engine's UI and event types: Image, Text and Sprite keep what is set on them
// (art is a blank placeholder sprite known by its name); UnityAction is the engine's delegate.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }
}

namespace UnityEngine.UI
{
    public sealed class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        public bool raycastTarget = true;
    }

    public sealed class Text : Behaviour
    {
        public string text = string.Empty;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
