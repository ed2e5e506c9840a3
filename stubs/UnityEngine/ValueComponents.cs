// Stand-in for Unity's value components (AudioSource, AudioListener, Camera, Canvas, CanvasGroup, Renderer,
// SpriteRenderer, MeshRenderer, Collider2D, Rigidbody2D, TextMesh, ParticleSystem) and RectTransformUtility: they hold
// their values; nothing is drawn, heard or simulated.
namespace UnityEngine
{
    /// <summary>There is no audio device: playing a clip is accepted and nothing is heard.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() { }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    /// <summary>
    /// An orthographic camera at its transform's position, showing orthographicSize world units above and
    /// below its centre across the whole screen.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;

        /// <summary>The scene's first active camera, or null.</summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }

        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        float UnitsPerPixel { get { return orthographicSize * 2f / pixelHeight; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - pixelWidth / 2f) * UnitsPerPixel,
                centre.y + (position.y - pixelHeight / 2f) * UnitsPerPixel, centre.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            return new Vector3(pixelWidth / 2f + (position.x - centre.x) / UnitsPerPixel,
                pixelHeight / 2f + (position.y - centre.y) / UnitsPerPixel, position.z - centre.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);
        }
    }

    public class Canvas : Behaviour
    {
        /// <summary>Unity rebuilds pending layouts here; this stand-in computes no layout.</summary>
        public static void ForceUpdateCanvases() { }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    public static class RectTransformUtility
    {
        /// <summary>With no pixel grid to snap to, the adjusted rect is the transform's own rect.</summary>
        public static Rect PixelAdjustRect(RectTransform rectTransform, Canvas canvas)
        {
            return rectTransform.rect;
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Collider2D : Behaviour
    {
    }

    /// <summary>No physics runs here: the velocity is held and the body does not move.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class ParticleSystem : Component
    {
    }
}
