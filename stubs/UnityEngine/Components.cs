// Stand-in for Unity's built-in components and assets: they keep their state (enabled flags,
// materials and colours, rigidbody settings, audio clip and playing flag); nothing is rendered,
// simulated or played.
namespace UnityEngine
{
    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        bool playing;

        public AudioClip clip { get; set; }
        public bool isPlaying { get { return playing; } }
        /// <summary>
        /// isPlaying stays true once Play has run with a clip, since nothing here ever clears it,
        /// unlike Unity, where it turns false when the clip finishes.
        /// </summary>
        public void Play() { playing = clip != null; }
    }

    public sealed class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }

    public sealed class Sprite : Object { }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
    }

    public class Renderer : Component
    {
        Material shared;

        public bool enabled { get; set; } = true;
        public Material material { get { return shared ?? (shared = new Material { name = name + " (Instance)" }); } set { shared = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider { }

    public class MeshCollider : Collider { }

    public class Collider2D : Behaviour { }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        public float drag { get; set; }
        public float mass { get; set; } = 1f;
    }

    public sealed class Camera : Behaviour
    {
        public float farClipPlane { get; set; } = 1000f;

        /// <summary>
        /// The screen point is ignored: the ray always starts at the camera and points along its
        /// forward axis, unlike Unity, which aims the ray through the given pixel.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos) { return new Ray(transform.position, transform.rotation * Vector3.forward); }
    }

    public sealed class Animator : Behaviour { }

    public sealed class Canvas : Behaviour { }
}
