// A plain stand-in for the Unity engine: the engine components the scripts use. Nothing is drawn.
namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
        }
    }

    public class Renderer : Component
    {
        Material shared;
        bool own;

        /// <summary>As in Unity, the first read makes the renderer its own copy.</summary>
        public Material material {
            get {
                if (!own) {
                    shared = shared == null ? new Material() : new Material(shared);
                    own = true;
                }
                return shared;
            }
            set {
                shared = value;
                own = false;
            }
        }

        internal override Component CloneEngine()
        {
            Renderer r = (Renderer)MemberwiseClone();
            r.own = false;
            return r;
        }
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2 }

    public class Camera : Component
    {
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

        /// <summary>A 60 degree perspective onto an 800x600 screen; x grows to the camera's right.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float f = Screen.height / 2f / 0.57735f;
            float z = System.Math.Abs(v.z) < 1e-6f ? 1e-6f : v.z;
            return new Vector3(Screen.width / 2f + v.x / z * f, Screen.height / 2f + v.y / z * f, v.z);
        }
    }

    public class ParticleSystem : Component
    {
        public float startLifetime = 5f;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>Touches another collider when their ground-plane distance is under the sum of the radii.</summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }

        public TextAsset(string text) { this.text = text; }
    }
}
