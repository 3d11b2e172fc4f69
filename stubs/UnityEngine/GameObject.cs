// Stand-in for the Unity engine's scene objects: GameObject, Component, Behaviour, MonoBehaviour
// and Transform (translation through the parent chain; rotation and scale kept per object).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool selfActive = true;
        internal bool asset;
        private string objectTag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool root)
        {
            this.name = name;
            var t = new Transform();
            t.owner = this;
            components.Add(t);
            if (root) Engine.AddRoot(this);
        }

        public Transform transform => (Transform)components[0];

        public GameObject gameObject => this;

        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws for a tag that is not
        /// defined.
        /// </summary>
        public string tag { get => objectTag; set => objectTag = value ?? "Untagged"; }

        /// <summary>
        /// Any int is kept, while Unity accepts layers 0 to 31 only.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf => selfActive;

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !selfActive) return false;
                var p = transform.parentTransform;
                return p == null ? !asset : p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (selfActive == value || destroyed) return;
            selfActive = value;
            Engine.RefreshActive(this);
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = Engine.CreateComponent(type, this);
            Engine.RefreshActive(this);
            return c;
        }

        public void SendMessage(string methodName, object value = null) => Engine.SendMessage(this, methodName, value);

        public static GameObject Find(string name) => Engine.FindActive(name);
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;

        public Transform transform => owner.transform;

        public string tag { get => owner.tag; set => owner.tag = value; }

        public T GetComponent<T>() => owner.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parentTransform)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                var c = t.gameObject.GetComponent(typeof(T));
                if (c != null) return (T)(object)c;
            }
            return default;
        }

        public void SendMessage(string methodName, object value = null) => Engine.SendMessage(owner, methodName, value);
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        internal bool live;
        internal bool awoken;
        internal bool started;

        public bool enabled
        {
            get => enabledFlag;
            set { if (enabledFlag == value) return; enabledFlag = value; Engine.RefreshActive(owner); }
        }

        /// <summary>Engine hooks for the engine's own components (Animator, AudioSource ...).</summary>
        internal virtual void EngineEnable() { }

        internal virtual void EngineDisable() { }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time);

        public void CancelInvoke() => Engine.CancelInvoke(this, null);


        public Coroutine StartCoroutine(string methodName) => Engine.StartCoroutine(this, null, methodName);

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);

        public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, methodName);

        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }

        public void StopAllCoroutines() => Engine.StopCoroutines(this, null);
    }

    public sealed class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 local;
        private Vector3 localEuler;
        private Vector3 scale = Vector3.one;

        internal Transform() { }

        public Transform parent
        {
            get => parentTransform;
            set => Engine.SetParent(this, value, true);
        }

        public Vector3 localPosition { get => local; set => local = value; }

        public Vector3 position
        {
            // The parent's position is added without its rotation or scale, which Unity applies.
            get => parentTransform == null ? local : parentTransform.position + local;
            set => local = parentTransform == null ? value : value - parentTransform.position;
        }

        public Vector3 localEulerAngles { get => localEuler; set => localEuler = value; }

        public Vector3 eulerAngles
        {
            // Euler angles are added per axis down the parent chain, where Unity composes
            // rotations.
            get => parentTransform == null ? localEuler : parentTransform.eulerAngles + localEuler;
            set => localEuler = parentTransform == null ? value : value - parentTransform.eulerAngles;
        }

        public Quaternion localRotation { get => Quaternion.Euler(localEuler); set => localEuler = value.eulerAngles; }

        public Quaternion rotation { get => Quaternion.Euler(eulerAngles); set => eulerAngles = value.eulerAngles; }

        public Vector3 localScale { get => scale; set => scale = value; }

        /// <summary>Setting it turns the object to face that way in the XY plane (a turn about Y for left).</summary>
        public Vector3 right
        {
            get => Quaternion.Euler(eulerAngles) * Vector3.right;
            // This stub turns about Z, or also 180 about Y for negative x, while Unity sets the
            // rotation taking the X axis onto the vector.
            set
            {
                if (value.magnitude < 1e-6f) return;
                float z = (float)(Math.Atan2(value.y, Math.Abs(value.x)) * 180 / Math.PI);
                eulerAngles = new Vector3(0, value.x < 0 ? 180 : 0, z);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetSiblingIndex(int index)
        {
            var list = parentTransform != null ? parentTransform.children : null;
            // A root is left in place, while Unity reorders it among the scene's roots.
            if (list == null) return;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }

        /// <summary>
        /// Angles are added to the local Euler angles, while Unity composes a rotation about the
        /// object's own axes.
        /// </summary>
        public void Rotate(Vector3 eulers) => localEuler += eulers;

        public void Rotate(float xAngle, float yAngle, float zAngle) => localEuler += new Vector3(xAngle, yAngle, zAngle);

        /// <summary>A child (or a path of children, "a/b") by name, active or not.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                Transform next = null;
                foreach (var c in t.children) if (c.gameObject.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public IEnumerator GetEnumerator() => new List<Transform>(children).GetEnumerator();
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waiting;
        internal float resumeAt;
        internal bool done;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
