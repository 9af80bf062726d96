// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour (messages and coroutines) and Transform. Plain C#, driven by Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private static int s_lastId;
        internal readonly int m_id = ++s_lastId;
        internal bool m_destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object p_object)
        {
            return !ReferenceEquals(p_object, null) && !p_object.m_destroyed;
        }

        // A destroyed object equals null, as in the engine.
        public static bool operator ==(Object p_a, Object p_b)
        {
            bool a_aLive = p_a;
            bool a_bLive = p_b;
            return a_aLive && a_bLive ? ReferenceEquals(p_a, p_b) : a_aLive == a_bLive;
        }

        public static bool operator !=(Object p_a, Object p_b)
        {
            return !(p_a == p_b);
        }

        public override bool Equals(object p_other)
        {
            return ReferenceEquals(this, p_other);
        }

        public override int GetHashCode()
        {
            return m_id;
        }

        public override string ToString()
        {
            // Returns only the name, unlike Unity, which appends the type in parentheses.
            return name;
        }

        public static T Instantiate<T>(T p_original) where T : Object
        {
            return Instantiate(p_original, null);
        }

        /// <summary>
        /// Copies the original's whole object; given a component, returns the copy's component.
        /// </summary>
        public static T Instantiate<T>(T p_original, Transform p_parent) where T : Object
        {
            GameObject a_source = p_original as GameObject ?? ((Component)(Object)p_original).gameObject;
            GameObject a_copy = Engine.Copy(a_source, p_parent);
            if (p_original is GameObject)
            {
                return (T)(Object)a_copy;
            }
            return (T)(Object)a_copy.m_components[a_source.m_components.IndexOf((Component)(Object)p_original)];
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object p_object)
        {
            if (p_object && !Engine.s_pending.Contains(p_object))
            {
                Engine.s_pending.Add(p_object);
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] a_found = FindObjectsOfType<T>();
            return a_found.Length > 0 ? a_found[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> a_found = new List<T>();
            foreach (GameObject a_object in Engine.s_objects.ToArray())
            {
                if (a_object.activeInHierarchy)
                {
                    a_found.AddRange(a_object.GetComponents<T>());
                }
            }
            return a_found.ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        private bool m_activeSelf = true;

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; private set; }
        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy
        {
            get { return m_activeSelf && !m_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// A new object is in the scene; giving RectTransform among the types makes it a UI object.
        /// </summary>
        public GameObject(string p_name, params Type[] p_components)
        {
            name = p_name;
            transform = (Transform)Attach(Array.IndexOf(p_components, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform));
            Engine.s_objects.Add(this);
            foreach (Type a_type in p_components)
            {
                if (a_type != typeof(RectTransform))
                {
                    AddComponent(a_type);
                }
            }
        }

        internal Component Attach(Type p_type)
        {
            Component a_component = (Component)Activator.CreateInstance(p_type, true);
            a_component.gameObject = this;
            m_components.Add(a_component);
            return a_component;
        }

        public Component AddComponent(Type p_type)
        {
            Component a_component = Attach(p_type);
            Engine.Refresh(a_component);
            return a_component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public void SetActive(bool p_value)
        {
            if (m_activeSelf != p_value)
            {
                m_activeSelf = p_value;
                Engine.Refresh(this);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component a_component in m_components)
            {
                if (a_component is T a_match && !a_component.m_destroyed)
                {
                    return a_match;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type p_type)
        {
            return m_components.Find(c => p_type.IsInstanceOfType(c) && !c.m_destroyed);
        }

        public T[] GetComponents<T>()
        {
            return m_components.Where(c => !c.m_destroyed).OfType<T>().ToArray();
        }

        /// <summary>
        /// Itself first, then its active children, depth first.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            // This object's own component is returned even when the object is inactive, unlike
            // Unity, which by default returns a component only from an active object; children are
            // checked by activeSelf alone.
            T a_found = GetComponent<T>();
            for (int i = 0; a_found == null && i != transform.childCount; i++)
            {
                if (transform.GetChild(i).gameObject.activeSelf)
                {
                    a_found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
                }
            }
            return a_found;
        }

        public T GetComponentInParent<T>()
        {
            // No object is skipped for being inactive, unlike Unity's default search, which
            // ignores inactive objects.
            T a_found = GetComponent<T>();
            return a_found == null && transform.parent != null ? transform.parent.gameObject.GetComponentInParent<T>() : a_found;
        }

        public static GameObject Find(string p_name)
        {
            // The name must match whole, unlike Unity, which also reads a name containing '/' as a
            // path through the hierarchy.
            return Engine.s_objects.Find(o => o.name == p_name && o.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string p_tag)
        {
            // A tag that is not defined gives an empty array here and null in
            // FindGameObjectWithTag, unlike Unity, which throws for such a tag.
            return Engine.s_objects.FindAll(o => o.tag == p_tag && o.activeInHierarchy).ToArray();
        }

        public static GameObject FindGameObjectWithTag(string p_tag)
        {
            return Engine.s_objects.Find(o => o.tag == p_tag && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        private bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                m_enabled = value;
                Engine.Refresh(this);
            }
        }
    }

    public class Coroutine
    {
        internal IEnumerator m_routine;
        internal string m_name;
        internal bool m_done;
        internal int m_frame;
        internal float m_time;
    }

    public class WaitForSeconds
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float p_seconds)
        {
            m_seconds = p_seconds;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awake;
        internal bool m_on;
        internal bool m_started;
        internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();

        /// <summary>
        /// Runs up to the first yield at once, then resumes each frame after Update.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator p_routine)
        {
            Coroutine a_coroutine = new Coroutine { m_routine = p_routine };
            m_coroutines.Add(a_coroutine);
            Engine.Resume(a_coroutine);
            return a_coroutine;
        }

        public Coroutine StartCoroutine(string p_methodName)
        {
            Coroutine a_coroutine = StartCoroutine((IEnumerator)Engine.Send(this, p_methodName));
            a_coroutine.m_name = p_methodName;
            return a_coroutine;
        }

        public void StopCoroutine(Coroutine p_coroutine)
        {
            p_coroutine.m_done = true;
        }

        public void StopCoroutine(IEnumerator p_routine)
        {
            m_coroutines.ForEach(c => c.m_done |= c.m_routine == p_routine);
        }

        public void StopCoroutine(string p_methodName)
        {
            m_coroutines.ForEach(c => c.m_done |= c.m_name == p_methodName);
        }

        public void StopAllCoroutines()
        {
            m_coroutines.ForEach(c => c.m_done = true);
        }
    }

    public enum Space
    {
        World,
        Self,
    }

    /// <summary>
    /// Position, rotation about Z and scale, local to the parent.
    /// </summary>
    public class Transform : Component
    {
        private Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        internal float m_angle;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value); }
        }

        public int childCount { get { return m_children.Count; } }

        public Transform GetChild(int p_index)
        {
            return m_children[p_index];
        }

        /// <summary>
        /// Keeps the world position and rotation by default, as the engine does.
        /// </summary>
        public void SetParent(Transform p_parent, bool p_worldPositionStays = true)
        {
            Vector3 a_position = position;
            float a_angle = WorldAngle;
            m_parent?.m_children.Remove(this);
            m_parent = p_parent;
            p_parent?.m_children.Add(this);
            // Only position and rotation are carried over and localScale is left as it was, so the
            // world scale changes under a scaled parent, unlike Unity, which also keeps the world
            // scale.
            if (p_worldPositionStays)
            {
                position = a_position;
                m_angle = a_angle - (p_parent == null ? 0 : p_parent.WorldAngle);
            }
            Engine.Refresh(gameObject);
        }

        internal float WorldAngle
        {
            get { return m_angle + (m_parent == null ? 0 : m_parent.WorldAngle); }
        }

        private Vector3 LossyScale
        {
            get { return m_parent == null ? localScale : Scale(m_parent.LossyScale, localScale); }
        }

        private static Vector3 Scale(Vector3 p_a, Vector3 p_b)
        {
            return new Vector3(p_a.x * p_b.x, p_a.y * p_b.y, p_a.z * p_b.z);
        }

        internal static Vector3 Turn(Vector3 p_vector, float p_degrees)
        {
            float a_cos = Mathf.Cos(p_degrees * Mathf.Deg2Rad);
            float a_sin = Mathf.Sin(p_degrees * Mathf.Deg2Rad);
            return new Vector3(p_vector.x * a_cos - p_vector.y * a_sin, p_vector.x * a_sin + p_vector.y * a_cos, p_vector.z);
        }

        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.position + Turn(Scale(m_parent.LossyScale, localPosition), m_parent.WorldAngle); }
            set
            {
                if (m_parent == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 a_local = Turn(value - m_parent.position, -m_parent.WorldAngle);
                Vector3 a_scale = m_parent.LossyScale;
                localPosition = new Vector3(a_local.x / a_scale.x, a_local.y / a_scale.y, a_local.z / a_scale.z);
            }
        }

        /// <summary>
        /// The world scale along X, which sizes circle colliders.
        /// </summary>
        internal float WorldScale
        {
            get { return LossyScale.x; }
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(0, 0, WorldAngle); }
            set { m_angle = value.eulerAngles.z - (m_parent == null ? 0 : m_parent.WorldAngle); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
        }

        public Vector3 up
        {
            get { return Turn(new Vector3(0, 1, 0), WorldAngle); }
        }

        /// <summary>
        /// The space has no default here, unlike Unity, where it defaults to Self.
        /// </summary>
        public void Translate(float p_x, float p_y, float p_z, Space p_relativeTo)
        {
            Vector3 a_move = new Vector3(p_x, p_y, p_z);
            position += p_relativeTo == Space.Self ? Turn(a_move, WorldAngle) : a_move;
        }

        public void Rotate(Vector3 p_eulers)
        {
            // Only the Z angle is added and X and Y are ignored, unlike Unity, which rotates about
            // all three axes.
            m_angle += p_eulers.z;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }
}
