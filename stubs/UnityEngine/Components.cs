// Stand-in for the Unity engine (UnityEngine): renderers, camera, 2D physics, audio, particles and animation.
// Speakers and the screen are devices: these components keep their state and draw or play nothing; Camera.Render,
// RenderTexture and Texture2D are a plain renderer stand-in that runs without error.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Renderer : Component
    {
        public int sortingOrder { get; set; }

        public bool isVisible { get; internal set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = string.Empty;
    }

    /// <summary>An orthographic camera.</summary>
    public class Camera : Behaviour
    {
        /// <summary>Half the view's height in world units.</summary>
        public float orthographicSize { get; set; } = 5f;

        public float aspect => (float)Screen.width / Screen.height;

        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public RenderTexture targetTexture { get; set; }

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera mainCamera => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public void Render()
        {
        }
    }

    public enum TextureFormat
    {
        RGB24
    }

    public class Texture : Object
    {
        public int width { get; protected set; }

        public int height { get; protected set; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        public static RenderTexture active { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        public byte[] EncodeToPNG() => new byte[0];

        public byte[] EncodeToJPG() => new byte[0];
    }

    public class Rigidbody2D : Component
    {
        internal Vector2 velocity;

        public float gravityScale { get; set; } = 1f;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);
    }

    public class Collision2D
    {
        internal Collision2D(GameObject other)
        {
            gameObject = other;
        }

        /// <summary>The other object of the contact.</summary>
        public GameObject gameObject { get; }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>The one-shot clips that the speaker has played, oldest first.</summary>
        public List<AudioClip> playedOneShots { get; } = new List<AudioClip>();

        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Pause() => isPlaying = false;

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip) => playedOneShots.Add(clip);
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        private Dictionary<string, int> integers = new Dictionary<string, int>();

        public void SetInteger(string name, int value) => integers[name] = value;
    }
}
