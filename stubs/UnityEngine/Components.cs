// Part of the stand-in for the Unity engine: animation, audio, camera, renderer, material and shader (state only, nothing rendered or heard).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        /// <summary>
        /// Here length can be set and is 1 unless set; in Unity it is read-only and comes from the
        /// clip's keys.
        /// </summary>
        public float length { get; set; } = 1f;
    }

    public class AnimationState
    {
        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
        public float speed { get; set; } = 1f;
        public float length { get { return clip.length; } }
    }

    // A clip plays for its length (divided by the state's speed) in game time; CrossFade switches at once.
    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        AnimationState current;
        float startTime;

        public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { name = newName, clip = clip }; }
        public AnimationState this[string name] { get { states.TryGetValue(name, out AnimationState s); return s; } }

        public bool Play(string animation)
        {
            if (!states.TryGetValue(animation, out AnimationState s))
            {
                Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            current = s;
            startTime = Time.time;
            return true;
        }
        public void CrossFade(string animation) { if (current == null || current.name != animation || !isPlaying) Play(animation); }

        public bool isPlaying { get { return current != null && (current.speed == 0 || (Time.time - startTime) * Mathf.Abs(current.speed) < current.length); } }

        internal override void Cloned()
        {
            Dictionary<string, AnimationState> own = new Dictionary<string, AnimationState>();
            foreach (AnimationState s in states.Values) own[s.name] = new AnimationState { name = s.name, clip = s.clip, speed = s.speed };
            states = own;
            current = null;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool mute { get; set; }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class AudioListener : Behaviour { }

    public class Camera : Behaviour
    {
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        /// <summary>
        /// The stored array itself is returned, so writing one of its elements changes this
        /// renderer. In Unity the getter returns a new array of instanced copies, and writing to
        /// that array does not change the renderer.
        /// </summary>
        public Material[] materials { get; set; } = { new Material(Shader.Find("Diffuse")) };
        public Material material
        {
            get { return materials.Length > 0 ? materials[0] : null; }
            set { if (materials.Length > 0) materials[0] = value; else materials = new[] { value }; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public Material(Shader shader) { this.shader = shader; }
        public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
        Texture GetTexture(string propertyName) { textures.TryGetValue(propertyName, out Texture t); return t; }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();
        public static Shader Find(string name)
        {
            // Any name gives a shader. It is made and kept on first use, so the same name always
            // gives the same object. Unity gives null for a shader it cannot find.
            if (!known.TryGetValue(name, out Shader s)) known[name] = s = new Shader { name = name };
            return s;
        }
    }
}
