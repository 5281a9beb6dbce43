// Stand-in for the Unity engine (UnityEngine, .UI, .EventSystems), which cannot run here: only the members the
// scripts and the start use. PlayerLoop is the clock the host runs frames on; Inspector sets serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable CS0660, CS0661

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public class ContextMenu : Attribute
    {
        public ContextMenu(string name)
        {
        }
    }

    public class Object
    {
        public string name;
        internal bool _destroyed;

        // As in Unity, a destroyed Object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || (a is null ? b._destroyed : b is null && a._destroyed);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject _copy = Instantiate(original);
            _copy.transform.position = position;
            _copy.transform.localRotation = rotation;
            return _copy;
        }

        // Copies the object with its children and components; references inside the copied hierarchy point at
        // the copies, references outside it stay.
        public static GameObject Instantiate(GameObject original)
        {
            // Copies keep the original's name here, while Unity appends "(Clone)" to it.
            Dictionary<Object, Object> _map = Parts(original).ToDictionary(o => o, o => (Object)o.MemberwiseClone());
            foreach (Object _part in _map.Values)
            {
                foreach (FieldInfo _field in Inspector.Fields(_part.GetType()))
                {
                    _field.SetValue(_part, Remap(_field.GetValue(_part), _map));
                }
            }

            PlayerLoop.objects.AddRange(_map.Values.OfType<GameObject>());
            GameObject _copy = (GameObject)_map[original];
            _copy.transform._parent = null;
            return _copy;
        }

        static IEnumerable<Object> Parts(GameObject obj)
        {
            return obj.components.Prepend<Object>(obj).Concat(obj.transform._children.SelectMany(c => Parts(c.gameObject)));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object _obj)
            {
                return map.TryGetValue(_obj, out Object _copy) ? _copy : _obj;
            }

            if (value is IList _list)
            {
                IList _copies = (IList)Activator.CreateInstance(value.GetType());
                foreach (object _item in _list)
                {
                    _copies.Add(Remap(_item, map));
                }

                return _copies;
            }

            return value;
        }

        // Carried out at the end of the frame, or t seconds later.
        public static void Destroy(Object obj, float t = 0)
        {
            // Destroying a Component here only marks it: it stays in its object's components list
            // and GetComponent still finds it, while Unity removes it.
            PlayerLoop.destroys.Add((obj, PlayerLoop.time + t));
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();

        public bool activeSelf { get; private set; } = true;

        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<RectTransform>();
            PlayerLoop.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T _component = new T();
            _component.gameObject = this;
            components.Add(_component);
            return _component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Only the flag changes here. Children are not affected, no OnEnable or OnDisable runs,
        /// and coroutines go on. Unity deactivates the hierarchy below and stops the object's
        /// coroutines.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs to the first yield at once; PlayerLoop resumes it on later frames.
        public void StartCoroutine(IEnumerator routine)
        {
            // Starts even on an inactive object here and returns nothing; Unity refuses to start a
            // coroutine on an inactive object and returns a Coroutine.
            PlayerLoop.Step(this, routine);
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal Transform _parent;
        internal List<Transform> _children = new List<Transform>();

        public Transform parent => _parent;

        public int childCount => _children.Count;

        public Vector3 position
        {
            // Only the parent's position is added here; Unity also applies the parents' rotation
            // and scale.
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        public Vector3 localEulerAngles => localRotation.eulerAngles;

        public Transform GetChild(int index)
        {
            return _children[index];
        }

        // Keeps the world position, as Unity's SetParent does by default.
        public void SetParent(Transform parent)
        {
            Vector3 _world = position;
            _parent?._children.Remove(this);
            _parent = parent;
            _parent?._children.Add(this);
            position = _world;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public record struct Vector2(float x, float y);

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        // Approximate, as in Unity.
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-4f;

        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float _distance = (target - current).magnitude;
            return _distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / _distance);
        }

        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    // Holds the Euler angles it was made from.
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity => default;

        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color white => new Color(1, 1, 1, 1);

        public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1);
    }

    public class Sprite : Object
    {
    }

    public static class Resources
    {
        // The art is not in the project: a blank placeholder Sprite named by its path.
        public static Object Load(string path, Type systemTypeInstance)
        {
            return new Sprite { name = path };
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Inspector
    {
        internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static void Set(Object target, string field, object value)
        {
            Fields(target.GetType()).First(f => f.Name == field).SetValue(target, value);
        }

        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (; type != null; type = type.BaseType)
            {
                foreach (FieldInfo _field in type.GetFields(Members | BindingFlags.DeclaredOnly))
                {
                    yield return _field;
                }
            }
        }
    }

    public static class PlayerLoop
    {
        public const float FrameTime = 0.02f;
        public static float time;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(Object target, float due)> destroys = new List<(Object, float)>();
        static List<(MonoBehaviour owner, IEnumerator routine, float wake)> _routines = new List<(MonoBehaviour, IEnumerator, float)>();

        // Runs frames for the given seconds: Update on each enabled MonoBehaviour of each active, live
        // GameObject, then the coroutines whose wait is over, then the Destroys that are due.
        public static void Run(float seconds)
        {
            for (float _end = time + seconds - FrameTime / 2; time < _end;)
            {
                time += FrameTime;
                foreach (GameObject _obj in objects.ToArray())
                {
                    foreach (MonoBehaviour _behaviour in _obj.components.OfType<MonoBehaviour>().ToArray())
                    {
                        // Only the object's own flag is checked, so a child of an inactive parent
                        // still updates, unlike Unity's activeInHierarchy rule.
                        if (_obj.activeSelf && _obj != null && _behaviour.enabled)
                        {
                            _behaviour.GetType().GetMethod("Update", Inspector.Members)?.Invoke(_behaviour, null);
                        }
                    }
                }

                foreach (var _routine in _routines.ToArray())
                {
                    if (_routine.owner.gameObject == null || _routine.wake <= time + 1e-4f)
                    {
                        _routines.Remove(_routine);
                        if (_routine.owner.gameObject != null)
                        {
                            Step(_routine.owner, _routine.routine);
                        }
                    }
                }

                foreach (var _destroy in destroys.ToArray())
                {
                    if (_destroy.due <= time + 1e-4f)
                    {
                        destroys.Remove(_destroy);
                        Kill(_destroy.target);
                    }
                }
            }
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                _routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        static void Kill(Object target)
        {
            target._destroyed = true;
            if (target is GameObject _obj)
            {
                objects.Remove(_obj);
                _obj.transform._parent?._children.Remove(_obj.transform);
                foreach (Transform _child in _obj.transform._children.ToArray())
                {
                    Kill(_child.gameObject);
                }

                _obj.components.ForEach(c => c._destroyed = true);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Text : Component
    {
        public string text = string.Empty;
    }

    public class InputField : Component
    {
        public string text = string.Empty;
    }

    public class Scrollbar : Component
    {
        /// <summary>
        /// A plain field here; Unity's Scrollbar clamps value to 0..1 and raises onValueChanged.
        /// </summary>
        public float value;
    }

    public class Outline : Behaviour
    {
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();
        public GameObject currentSelectedGameObject;
    }
}
