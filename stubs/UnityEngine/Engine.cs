// The engine stand-in's own driver (not a Unity API): the scene's objects, the messages sent to
// MonoBehaviours, copies for Instantiate, and frames of fixed steps (Starts, physics, Updates,
// coroutines, destruction).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float StepLength = 1f / 60f;

        internal static List<GameObject> s_objects = new List<GameObject>();
        internal static List<Object> s_pending = new List<Object>();
        private static HashSet<(Collider2D, Collider2D)> s_contacts = new HashSet<(Collider2D, Collider2D)>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

        public static int Frame { get; private set; }

        /// <summary>
        /// Calls a message by name at any access level, the most derived first; null when missing.
        /// </summary>
        internal static object Send(MonoBehaviour p_target, string p_message, object p_argument = null)
        {
            MethodInfo a_method = FindMethod(p_target.GetType(), p_message);
            if (a_method == null)
            {
                return null;
            }
            object[] a_arguments = a_method.GetParameters().Length == 1 ? new[] { p_argument } : null;
            return a_method.Invoke(p_target, BindingFlags.DoNotWrapExceptions, null, a_arguments, null);
        }

        private static MethodInfo FindMethod(Type p_type, string p_message)
        {
            if (!s_methods.TryGetValue((p_type, p_message), out MethodInfo a_method))
            {
                for (Type t = p_type; a_method == null && t != null; t = t.BaseType)
                {
                    a_method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == p_message && m.GetParameters().Length <= 1);
                }
                s_methods[(p_type, p_message)] = a_method;
            }
            return a_method;
        }

        private static void SendToObject(GameObject p_object, string p_message, object p_argument)
        {
            foreach (MonoBehaviour a_behaviour in p_object.m_components.OfType<MonoBehaviour>().ToArray())
            {
                if (!a_behaviour.m_destroyed)
                {
                    Send(a_behaviour, p_message, p_argument);
                }
            }
        }

        /// <summary>
        /// Awake then OnEnable the first time a behaviour is active in the hierarchy; OnEnable and
        /// OnDisable as it is switched on and off.
        /// </summary>
        internal static void Refresh(Component p_component)
        {
            if (!(p_component is MonoBehaviour a_behaviour) || a_behaviour.m_destroyed)
            {
                return;
            }
            bool a_active = a_behaviour.gameObject.activeInHierarchy;
            if (a_active && !a_behaviour.m_awake)
            {
                a_behaviour.m_awake = true;
                Send(a_behaviour, "Awake");
            }
            bool a_on = a_active && a_behaviour.enabled && !a_behaviour.m_destroyed;
            if (a_on != a_behaviour.m_on)
            {
                a_behaviour.m_on = a_on;
                Send(a_behaviour, a_on ? "OnEnable" : "OnDisable");
            }
        }

        internal static void Refresh(GameObject p_object)
        {
            foreach (Component a_component in p_object.m_components.ToArray())
            {
                Refresh(a_component);
            }
            foreach (Transform a_child in p_object.transform.m_children.ToArray())
            {
                Refresh(a_child.gameObject);
            }
        }

        /// <summary>
        /// Copies a hierarchy field by field: references into it point at the copies, and each
        /// List field becomes a new list.
        /// </summary>
        internal static GameObject Copy(GameObject p_source, Transform p_parent)
        {
            Dictionary<Object, Object> a_map = new Dictionary<Object, Object>();
            GameObject a_copy = CopyObjects(p_source, a_map);
            a_copy.name = p_source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> a_pair in a_map)
            {
                if (a_pair.Key is Transform a_transform)
                {
                    Transform a_target = (Transform)a_pair.Value;
                    a_target.localPosition = a_transform.localPosition;
                    a_target.localScale = a_transform.localScale;
                    a_target.m_angle = a_transform.m_angle;
                    if (a_transform is RectTransform a_rect)
                    {
                        ((RectTransform)a_target).sizeDelta = a_rect.sizeDelta;
                    }
                }
                else if (a_pair.Key is Component a_component)
                {
                    CopyFields(a_component, (Component)a_pair.Value, a_map);
                }
            }
            a_copy.transform.SetParent(p_parent, false);
            a_copy.SetActive(p_source.activeSelf);
            return a_copy;
        }

        private static GameObject CopyObjects(GameObject p_source, Dictionary<Object, Object> a_map)
        {
            GameObject a_copy = new GameObject(p_source.name, p_source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            a_copy.SetActive(false);
            a_copy.tag = p_source.tag;
            a_map[p_source] = a_copy;
            a_map[p_source.transform] = a_copy.transform;
            foreach (Component a_component in p_source.m_components.Skip(1))
            {
                a_map[a_component] = a_copy.Attach(a_component.GetType());
            }
            foreach (Transform a_child in p_source.transform.m_children)
            {
                GameObject a_childCopy = CopyObjects(a_child.gameObject, a_map);
                a_childCopy.transform.SetParent(a_copy.transform, false);
                a_childCopy.SetActive(a_child.gameObject.activeSelf);
            }
            return a_copy;
        }

        private static void CopyFields(Component p_source, Component p_target, Dictionary<Object, Object> p_map)
        {
            if (p_source is Behaviour a_behaviour)
            {
                ((Behaviour)p_target).enabled = a_behaviour.enabled;
            }
            for (Type t = p_source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo a_field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    a_field.SetValue(p_target, CopyValue(a_field.GetValue(p_source), p_map));
                }
            }
        }

        private static object CopyValue(object p_value, Dictionary<Object, Object> p_map)
        {
            if (p_value is Object a_object && p_map.TryGetValue(a_object, out Object a_copy))
            {
                return a_copy;
            }
            if (p_value is IList a_list && p_value.GetType().IsGenericType && p_value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList a_newList = (IList)Activator.CreateInstance(p_value.GetType());
                foreach (object a_item in a_list)
                {
                    a_newList.Add(CopyValue(a_item, p_map));
                }
                return a_newList;
            }
            return p_value;
        }

        internal static void Resume(Coroutine p_coroutine)
        {
            if (p_coroutine.m_done || !p_coroutine.m_routine.MoveNext())
            {
                p_coroutine.m_done = true;
                return;
            }
            p_coroutine.m_frame = Frame + 1;
            p_coroutine.m_time = Time.time + (p_coroutine.m_routine.Current is WaitForSeconds a_wait ? a_wait.m_seconds : 0);
        }

        private static MonoBehaviour[] Behaviours()
        {
            return s_objects.ToArray().SelectMany(o => o.m_components.OfType<MonoBehaviour>()).ToArray();
        }

        /// <summary>
        /// Plays one frame of StepLength seconds.
        /// </summary>
        public static void Step()
        {
            Frame++;
            foreach (MonoBehaviour a_behaviour in Behaviours())
            {
                if (a_behaviour.m_on && !a_behaviour.m_started && !a_behaviour.m_destroyed)
                {
                    a_behaviour.m_started = true;
                    Send(a_behaviour, "Start");
                }
            }
            Physics();
            foreach (MonoBehaviour a_behaviour in Behaviours())
            {
                if (a_behaviour.m_on && a_behaviour.m_started && !a_behaviour.m_destroyed)
                {
                    Send(a_behaviour, "Update");
                }
            }
            foreach (MonoBehaviour a_behaviour in Behaviours())
            {
                foreach (Coroutine a_coroutine in a_behaviour.m_coroutines.ToArray())
                {
                    if (a_behaviour.m_destroyed || !a_behaviour.gameObject.activeInHierarchy)
                    {
                        a_coroutine.m_done = true;
                    }
                    if (!a_coroutine.m_done && Frame >= a_coroutine.m_frame && Time.time >= a_coroutine.m_time)
                    {
                        Resume(a_coroutine);
                    }
                }
                a_behaviour.m_coroutines.RemoveAll(c => c.m_done);
            }
            Social.Deliver();
            EndFrame();
        }

        public static void Run(float p_seconds)
        {
            for (int i = Mathf.RoundToInt(p_seconds / StepLength); i > 0; i--)
            {
                Step();
            }
        }

        /// <summary>
        /// Moves the bodies, then tells colliders that start or stop overlapping.
        /// </summary>
        private static void Physics()
        {
            foreach (Rigidbody2D a_body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                a_body.Simulate(StepLength);
            }
            Collider2D[] a_colliders = Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToArray();
            HashSet<(Collider2D, Collider2D)> a_contacts = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < a_colliders.Length; i++)
            {
                for (int j = i + 1; j < a_colliders.Length; j++)
                {
                    if (a_colliders[i].Touches(a_colliders[j]))
                    {
                        a_contacts.Add((a_colliders[i], a_colliders[j]));
                    }
                }
            }
            foreach ((Collider2D a_first, Collider2D a_second) in a_contacts.Except(s_contacts).ToArray())
            {
                bool a_trigger = a_first.isTrigger || a_second.isTrigger;
                SendToObject(a_first.gameObject, a_trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", a_trigger ? a_second : new Collision2D(a_second));
                SendToObject(a_second.gameObject, a_trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", a_trigger ? a_first : new Collision2D(a_first));
            }
            foreach ((Collider2D a_first, Collider2D a_second) in s_contacts.Except(a_contacts).ToArray())
            {
                // A collider switched off or destroyed leaves silently.
                if ((a_first.isTrigger || a_second.isTrigger) && a_first.gameObject.activeInHierarchy && a_second.gameObject.activeInHierarchy && a_first && a_second)
                {
                    SendToObject(a_first.gameObject, "OnTriggerExit2D", a_second);
                    SendToObject(a_second.gameObject, "OnTriggerExit2D", a_first);
                }
            }
            s_contacts = a_contacts;
        }

        /// <summary>
        /// Destroys what Destroy marked during the frame; the host calls it after each input too.
        /// </summary>
        public static void EndFrame()
        {
            while (s_pending.Count > 0)
            {
                Object a_object = s_pending[0];
                s_pending.RemoveAt(0);
                if (a_object is GameObject a_gameObject)
                {
                    a_gameObject.transform.parent?.m_children.Remove(a_gameObject.transform);
                    DestroyHierarchy(a_gameObject);
                }
                else if (a_object is Component a_component)
                {
                    Kill(a_component);
                    a_component.gameObject.m_components.Remove(a_component);
                }
            }
        }

        private static void DestroyHierarchy(GameObject p_object)
        {
            foreach (Component a_component in p_object.m_components.ToArray())
            {
                Kill(a_component);
            }
            foreach (Transform a_child in p_object.transform.m_children.ToArray())
            {
                DestroyHierarchy(a_child.gameObject);
            }
            p_object.m_destroyed = true;
            s_objects.Remove(p_object);
        }

        private static void Kill(Component p_component)
        {
            if (p_component is MonoBehaviour a_behaviour && a_behaviour.m_on)
            {
                a_behaviour.m_on = false;
                Send(a_behaviour, "OnDisable");
            }
            p_component.m_destroyed = true;
        }

        /// <summary>
        /// Empties the world and every stand-in's state, for a new scene in the same process.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject a_object in s_objects)
            {
                a_object.m_destroyed = true;
                a_object.m_components.ForEach(c => c.m_destroyed = true);
            }
            s_objects = new List<GameObject>();
            s_pending = new List<Object>();
            s_contacts = new HashSet<(Collider2D, Collider2D)>();
            Frame = 0;
            PlayerPrefs.DeleteAll();
            Input.s_held.Clear();
            Random.s_random = new System.Random(1);
            Social.Reset();
            Advertisements.Advertisement.s_initialized = false;
        }
    }
}
