// Stand-in for Unity's plain components and assets: AudioSource, GUIText, GUITexture, GUISkin, Sprite and SpriteRenderer.
// Nothing is drawn or heard: each keeps the values that the scripts set, and the host reads them.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        /// <summary>
        /// Not in Unity; counts Play calls.
        /// </summary>
        public int timesPlayed;

        // Remembers that it played.
        public void Play() { timesPlayed++; }
    }

    public class GUIText : Behaviour
    {
        public string text = string.Empty;
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
    }

    public class GUISkin : Object { }

    public class Sprite : Object { }

    public class Renderer : Component { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public int sortingOrder;
    }
}
