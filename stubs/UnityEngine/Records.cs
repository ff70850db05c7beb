// Stand-in for Unity's rendering, audio, animation and navigation components (no Unity on this machine):
// plain records of what they would show or play.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Rect pixelRect = new Rect(0, 0, Screen.width, Screen.height);
        // The active camera on an object tagged or named MainCamera.
        public static Camera main
        {
            get
            {
                // A camera named MainCamera counts too; Unity's Camera.main goes by the MainCamera
                // tag only.
                foreach (var c in Object.FindObjectsOfType<Camera>())
                    if (c.enabled && (c.CompareTag("MainCamera") || c.name == "MainCamera")) return c;
                return null;
            }
        }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Color color = Color.white;
        public void SetTexture(string propertyName, Texture value) { textures[propertyName] = value; }
        public Texture GetTexture(string propertyName) { return textures.TryGetValue(propertyName, out var t) ? t : null; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];
        public Material sharedMaterial
        {
            get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
            set { if (sharedMaterials.Length == 0) sharedMaterials = new Material[1]; sharedMaterials[0] = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public static class RenderSettings
    {
        public static Material skybox;
        public static float fogDensity;
        public static float ambientIntensity = 1;
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool mute, loop, playOnAwake = true;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Only a flag: no sound is made and it stays true until Stop or disable, whereas in Unity
        /// isPlaying turns false when a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { isPlaying = true; }
        void OnEnable() { if (playOnAwake && clip != null) Play(); }
        void OnDisable() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out var v) && v is float f ? f : 0; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && v is bool b && b; }
        /// <summary>
        /// The trigger stays true; in Unity a trigger resets once a transition consumes it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }
    }

    // Walks straight at speed towards its destination every frame.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool isStopped;
        public Vector3 velocity { get; private set; }
        Vector3 target;
        bool hasPath;
        public Vector3 destination { get { return hasPath ? target : transform.position; } set { SetDestination(value); } }
        public bool SetDestination(Vector3 target) { this.target = target; hasPath = true; return true; }
        public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, target) : 0; } }
        void Update()
        {
            velocity = Vector3.zero;
            if (!hasPath || isStopped || Time.deltaTime == 0) return;
            var d = target - transform.position; d.y = 0;
            if (d != Vector3.zero) transform.rotation = Quaternion.LookRotation(d);
            var from = transform.position;
            transform.position = Vector3.MoveTowards(from, target, speed * Time.deltaTime);
            velocity = (transform.position - from) / Time.deltaTime;
        }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    [System.Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        public int length { get { return keys.Length; } }
        // Linear between keys, held flat outside them.
        public float Evaluate(float time)
        {
            // Unity interpolates along the keys' tangents, not along straight lines.
            if (keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                {
                    var a = keys[i - 1]; var b = keys[i];
                    return b.time == a.time ? b.value : a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            return keys[keys.Length - 1].value;
        }
    }
}
