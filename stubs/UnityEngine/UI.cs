// Stand-in for the Unity engine: the UI components the scripts read and write.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Slider : Component
    {
        /// <summary>
        /// A plain field with no range clamp or onValueChanged, unlike Unity's Slider.
        /// </summary>
        public float value;
    }
}
