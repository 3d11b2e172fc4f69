// Stand-in for the Unity engine's rendering, sound and animation parts. Nothing is drawn or heard:
// a Camera does orthographic maths, a Renderer is visible inside the main camera's view, a particle
// system or an audio source plays for its duration, and an Animator records the state it plays and
// sends that state's animation events (listed in content) as Unity's clips would.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Shader : Object
    {
        private static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out var id)) ids[name] = id = ids.Count + 1;
            return id;
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;

        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out var v) ? v : Vector2.zero;
    }

    public class MaterialPropertyBlock
    {
        private readonly Dictionary<int, Color> colors = new Dictionary<int, Color>();

        public void SetColor(int nameID, Color value) => colors[nameID] = value;
    }

    public enum DepthTextureMode { None = 0, Depth = 1 }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public DepthTextureMode depthTextureMode;

        public static Camera main => Engine.LiveBehaviours<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera");

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float aspect = (float)Screen.width / Screen.height;
            var p = transform.position;
            return new Vector3(p.x + (position.x - 0.5f) * 2f * orthographicSize * aspect,
                               p.y + (position.y - 0.5f) * 2f * orthographicSize,
                               p.z + position.z);
        }

        internal bool Sees(Vector3 point)
        {
            var lo = ViewportToWorldPoint(new Vector3(0, 0, 0));
            var hi = ViewportToWorldPoint(new Vector3(1, 1, 0));
            return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y;
        }
    }

    public class Canvas : Behaviour { }

    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
        public Material material = new Material();
        internal MaterialPropertyBlock block;

        public void SetPropertyBlock(MaterialPropertyBlock properties) => block = properties;

        /// <summary>
        /// Only the object's position is tested, and only against the main camera, not the
        /// renderer's bounds. With no main camera, everything counts as visible. Unity counts a
        /// renderer as visible when any camera sees its bounds.
        /// </summary>
        public bool isVisible
        {
            get
            {
                if (!gameObject.activeInHierarchy) return false;
                var cam = Camera.main;
                return cam == null || cam.Sees(transform.position);
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class ParticleSystem : Component
    {
        public bool playOnAwake = true;
        public bool loop = true;
        public float duration = 5f;
        private bool playing;
        private float startedAt;
        private bool awakePlayed;

        public bool isPlaying
        {
            get
            {
                // Play on awake happens at the first read of isPlaying, so duration counts from
                // that read, not from when the object woke as in Unity.
                if (playOnAwake && !awakePlayed && gameObject.activeInHierarchy) { awakePlayed = true; Play(); }
                return playing && gameObject.activeInHierarchy && (loop || Time.time - startedAt < duration);
            }
        }

        public void Play()
        {
            awakePlayed = true;
            playing = true;
            startedAt = Time.time;
        }

        public void Stop()
        {
            awakePlayed = true;
            playing = false;
        }
    }

    /// <summary>The legacy particle component; it only has to exist.</summary>
    public class ParticleEmitter : Component { }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        private bool playing;
        private float startedAt;

        public bool isPlaying => playing && live && (loop || (clip != null && Time.unscaledTime - startedAt < clip.length));

        public void Play()
        {
            playing = true;
            startedAt = Time.unscaledTime;
        }

        /// <summary>
        /// PlayOneShot does nothing here, so isPlaying stays false, while in Unity the clip plays
        /// and isPlaying is true while it does.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
    }

    public enum AnimatorUpdateMode { Normal = 0, UnscaledTime = 2 }

    /// <summary>An animation event of a state: seconds after the state is played, the method sent
    /// to the scripts on the Animator's object, and its argument if it has one.</summary>
    [Serializable]
    public class AnimationEventInfo
    {
        public string state;
        public float time;
        public string method;
        public string arg;
    }

    public class Animator : Behaviour
    {
        /// <summary>The state the Animator enters when it is enabled (Unity's default state).</summary>
        public string defaultState = "";
        public AnimatorUpdateMode updateMode;
        public AnimationEventInfo[] events = new AnimationEventInfo[0];

        private string state = "";
        private float stateTime;
        private int plays;
        private readonly HashSet<AnimationEventInfo> fired = new HashSet<AnimationEventInfo>();

        /// <summary>The state last played, for a host or a test to read.</summary>
        public string currentState => state;

        public void Play(string stateName) => Play(stateName, 0, 0f);

        /// <summary>
        /// layer and normalizedTime are ignored and the state always starts at 0, while Unity
        /// starts it at normalizedTime.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
            stateTime = 0f;
            plays++;
            fired.Clear();
            if (live) FireDue();
        }

        internal override void EngineEnable()
        {
            if (!string.IsNullOrEmpty(defaultState)) Play(defaultState);
        }

        internal void Tick()
        {
            stateTime += updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
            FireDue();
        }

        private void FireDue()
        {
            int play = plays;
            foreach (var e in events)
            {
                if (e.state != state || e.time > stateTime + 1e-5f || fired.Contains(e)) continue;
                fired.Add(e);
                gameObject.SendMessage(e.method, string.IsNullOrEmpty(e.arg) ? null : e.arg);
                if (plays != play || !live) return;
            }
        }
    }
}
