// Stand-in for the Unity engine: the player loop (frames of 0.02 s in Unity's order), circle-only 2D
// physics, pointer events over colliders, scene loading, and a text print in place of the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<AudioMixer> mixers = new List<AudioMixer>();
        static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> _contacts = new HashSet<(Collider2D, Collider2D)>();
        static readonly HashSet<MonoBehaviour> _hovered = new HashSet<MonoBehaviour>();
        static int _phase;

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Step();
        }

        public static void Step()
        {
            Time.time += Time.deltaTime;
            Input.BeginFrame();
            // Components added since the last frame, including those of a freshly loaded scene,
            // get Awake and OnEnable only here; Unity calls them inside AddComponent itself.
            foreach (var c in Components<Component>().Where(c => !c.awake)) Wake(c);
            foreach (var b in Components<MonoBehaviour>().Where(b => b.Live && !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            _phase++;
            // Exactly one FixedUpdate runs per frame here, whereas Unity runs as many fixed steps
            // as the elapsed time calls for, possibly none.
            foreach (var b in Components<MonoBehaviour>()) if (b.Live && b.started) Send(b, "FixedUpdate");
            Physics();
            Resume(true);
            Pointer();
            _phase++;
            foreach (var b in Components<MonoBehaviour>()) if (b.Live && b.started) Send(b, "Update");
            Resume(false);
            foreach (var source in Components<AudioSource>()) source.Advance();
            SceneManager.LoadPending();
        }

        public static void Reset()
        {
            foreach (var g in objects.ToList())
            {
                g.components.ForEach(c => c.destroyed = true);
                g.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            mixers.Clear();
            _contacts.Clear();
            _hovered.Clear();
            Input.Reset();
            Time.time = 0;
            SceneManager.pending = null;
        }

        public static void Show()
        {
            foreach (var g in objects.Where(g => g.activeSelf))
                Console.WriteLine(string.Join(" | ", g.components.Select(c => c.State).Where(s => s != null)
                    .Prepend(g.name + " " + g.transform.position)));
            foreach (var mixer in mixers)
                Console.WriteLine(mixer.name + " " + string.Join(", ", mixer.values.Select(p => p.Key + " " + p.Value.ToString("0.00"))));
        }

        internal static List<T> Components<T>() =>
            objects.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().ToList();

        internal static void Wake(Component c)
        {
            if (!c.awake)
            {
                c.awake = true;
                Send(c, "Awake");
            }
            if (c.Live) Send(c, "OnEnable");
        }

        internal static void Send(Component c, string message, object argument = null)
        {
            var key = (c.GetType(), message);
            if (!_messages.TryGetValue(key, out var method))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (var type = c.GetType(); method == null && type != null; type = type.BaseType)
                    method = type.GetMethod(message, flags);
                _messages[key] = method;
            }
            try
            {
                method?.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }

        internal static void Advance(Coroutine c)
        {
            bool more = false;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            if (!more || c.stopped || !c.owner)
            {
                coroutines.Remove(c);
                return;
            }
            c.phase = _phase;
            c.wait = c.routine.Current;
            // WaitForSecondsRealtime counts in game time here, since it derives from
            // WaitForSeconds; Unity counts it in unscaled real time.
            c.due = Time.time + (c.wait is WaitForSeconds w ? w.seconds : 0);
        }

        static void Resume(bool fixedStep)
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.stopped || !c.owner) coroutines.Remove(c);
                else if (c.phase < _phase && c.wait is WaitForFixedUpdate == fixedStep && Time.time >= c.due) Advance(c);
            }
        }

        static void Physics()
        {
            foreach (var body in Components<Rigidbody2D>())
            {
                // Bodies move only by their velocity or by MovePosition. Unlike Unity's dynamic
                // Rigidbody2D, there is no gravity, and overlapping solid circles are not pushed
                // apart.
                Vector2 target = body.target ?? (Vector2)body.transform.position + body.velocity * Time.deltaTime;
                body.target = null;
                if (body.constraints != RigidbodyConstraints2D.FreezeAll) body.transform.position = target;
            }
            var circles = Components<CircleCollider2D>().Where(c => c.Live).ToList();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < circles.Count; i++)
                for (int j = i + 1; j < circles.Count; j++)
                {
                    CircleCollider2D a = circles[i], b = circles[j];
                    if ((a.GetComponent<Rigidbody2D>() || b.GetComponent<Rigidbody2D>())
                        && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
                        touching.Add((a, b));
                }
            var before = _contacts;
            _contacts = touching;
            foreach (var pair in touching.Where(p => !before.Contains(p))) Touch(pair, "Enter");
            foreach (var pair in before.Where(p => !touching.Contains(p))) Touch(pair, "Exit");
        }

        static void Touch((Collider2D a, Collider2D b) pair, string when)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
            {
                object argument = trigger ? other : new Collision2D { collider = other };
                foreach (var b in self.gameObject.components.OfType<MonoBehaviour>().Where(b => b.Live).ToList())
                    Send(b, (trigger ? "OnTrigger" : "OnCollision") + when + "2D", argument);
            }
        }

        static void Pointer()
        {
            foreach (var b in Components<MonoBehaviour>().Where(b => b is IPointerEnterHandler || b is IPointerExitHandler))
            {
                var circle = b.GetComponent<CircleCollider2D>();
                // Hover is a world-space distance check against the object's circle; Unity needs a
                // camera raycaster and an EventSystem for these handlers.
                bool inside = b.Live && circle && circle.Live
                    && Vector3.Distance(Input.mousePosition, circle.transform.position) <= circle.radius;
                if (inside == _hovered.Contains(b)) continue;
                if (inside)
                {
                    _hovered.Add(b);
                    (b as IPointerEnterHandler)?.OnPointerEnter(new PointerEventData());
                }
                else
                {
                    _hovered.Remove(b);
                    (b as IPointerExitHandler)?.OnPointerExit(new PointerEventData());
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        internal static string pending;

        public static void Register(string name, Action build)
        {
            _scenes[name] = build;
        }

        public static void LoadScene(string name)
        {
            pending = name;
        }

        internal static void LoadPending()
        {
            string name = pending;
            pending = null;
            if (name == null) return;
            if (!_scenes.TryGetValue(name, out var build))
            {
                Debug.Log("Error: scene '" + name + "' is not in the build settings");
                return;
            }
            foreach (var g in Engine.objects.Where(g => !g.keep).ToList()) Object.Destroy(g);
            build();
        }
    }
}
