// Plain stand-in for the Unity engine's player loop, the part that a host program drives: scenes
// that the host registers as methods that build them, frames run one at a time (Awake, Start,
// FixedUpdate with trigger boxes, Update, coroutines, LateUpdate, destruction), prefab copies and
// a fresh start like the engine's on entering play. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public object wait;
            public float until;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        static double fixedTime;
        static int copying;
        internal static double realTime;

        /// <summary>The file that PlayerPrefs keeps its values in.</summary>
        public static string prefsFile = "playerprefs.txt";
        /// <summary>Set by Application.Quit: the host ends its loop.</summary>
        public static bool quit;
        public static string scene { get; private set; }
        public static int frameCount { get; private set; }
        /// <summary>Exceptions thrown by scripts; as in the engine, each is logged and the frame goes on.</summary>
        public static readonly List<string> errors = new List<string>();

        /// <summary>
        /// Starts afresh, as the engine does on entering play: no objects, no scenes, engine settings
        /// back to their defaults and the game's static fields back to their first values.
        /// </summary>
        public static void Reset()
        {
            ClearScene();
            scenes.Clear();
            loading.Clear();
            errors.Clear();
            pendingKeys.Clear();
            Input.keysUp.Clear();
            Physics.ignored.Clear();
            PlayerPrefs.Forget();
            Input.touchCount = 0;
            Input.acceleration = Vector3.zero;
            Time.timeScale = 1;
            Time.time = 0;
            Time.fixedDeltaTime = 0.02f;
            Random.source = new System.Random();
            realTime = fixedTime = 0;
            frameCount = 0;
            quit = false;
            foreach (Type type in typeof(Engine).Assembly.GetTypes())
            {
                if (type.Namespace != null || type.Name.StartsWith("<") || type.IsEnum || type.IsInterface || type.ContainsGenericParameters)
                    continue;
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly)
                        f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                type.TypeInitializer?.Invoke(null, null);
            }
        }

        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>Destroys the objects of the current scene and builds the named one.</summary>
        public static void LoadScene(string name)
        {
            ClearScene();
            scene = name;
            scenes[name]();
        }

        static void ClearScene()
        {
            foreach (GameObject o in objects.Where(o => o.transform.parent is null).ToList())
                Kill(o);
            behaviours.Clear();
            routines.Clear();
            doomed.Clear();
            touching.Clear();
        }

        /// <summary>An object kept out of the scene until it is copied, as the engine keeps prefabs.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

        /// <summary>The key comes up in the next frame.</summary>
        public static void KeyUp(KeyCode key) => pendingKeys.Add(key);

        /// <summary>Runs one frame that lasts the given real seconds.</summary>
        public static void Frame(float seconds = 1f / 60)
        {
            Input.keysUp = pendingKeys;
            pendingKeys = new HashSet<KeyCode>();
            realTime += seconds;
            float delta = seconds * Time.timeScale;
            Time.unscaledDeltaTime = seconds;
            Time.time += delta;
            for (int i = 0; i < behaviours.Count; i++)
                if (!behaviours[i].started && Runnable(behaviours[i]))
                    Start(behaviours[i]);
            fixedTime += delta;
            Time.deltaTime = Time.fixedDeltaTime;
            while (fixedTime >= Time.fixedDeltaTime - 1e-6)
            {
                fixedTime -= Time.fixedDeltaTime;
                Run("FixedUpdate");
                Step();
            }
            Time.deltaTime = delta;
            Run("Update");
            foreach (Routine r in routines.ToArray())
            {
                if (!r.owner.alive || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
                // Any other yielded value, an IEnumerator included, only waits one frame here,
                // whereas Unity runs a yielded nested IEnumerator or Coroutine to its end before
                // resuming.
                bool ready = r.wait switch
                {
                    WaitForSeconds _ => Time.time >= r.until,
                    AsyncOperation op => op.isDone,
                    _ => r.frame < frameCount,
                };
                if (ready && !Resume(r)) routines.Remove(r);
            }
            Run("LateUpdate");
            foreach (var d in doomed.Where(d => d.at <= Time.time).ToList())
            {
                doomed.Remove(d);
                Kill(d.obj);
            }
            foreach (AsyncOperation op in loading.Where(op => op.allowSceneActivation).ToList())
            {
                loading.Remove(op);
                LoadScene(op.scene);
                op.isDone = true;
            }
            frameCount++;
        }

        static bool Runnable(MonoBehaviour b) => b.alive && b.enabled && b.gameObject.activeInHierarchy;

        static void Start(MonoBehaviour b)
        {
            b.started = true;
            if (Call(b, "Start") is IEnumerator steps) StartCoroutine(b, steps);
        }

        static void Run(string message)
        {
            behaviours.RemoveAll(b => !b.alive);
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && Runnable(b)) Call(b, message);
        }

        /// <summary>Calls Awake on the scripts of an object that is now active in the scene.</summary>
        internal static void Awake(GameObject go)
        {
            if (copying > 0 || !go.inScene || !go.activeInHierarchy) return;
            // Only Awake is sent here, while Unity follows it with OnEnable on enabled scripts,
            // which this stub never calls.
            foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>())
            {
                if (b.awoken) continue;
                b.awoken = true;
                behaviours.Add(b);
                Call(b, "Awake");
            }
        }

        /// <summary>Calls a script's method by name, private ones too; an exception is logged.</summary>
        internal static object Call(MonoBehaviour b, string name, object argument = null)
        {
            if (!methods.TryGetValue((b.GetType(), name), out MethodInfo m))
            {
                for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[(b.GetType(), name)] = m;
            }
            if (m == null) return null;
            try
            {
                return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException, b, name);
                return null;
            }
        }

        static void Report(Exception e, MonoBehaviour b, string where)
        {
            string text = $"{e.GetType().Name} in {b.GetType().Name}.{where} on {b.name}: {e.Message}";
            errors.Add(text);
            Console.Error.WriteLine(text + Environment.NewLine + e.StackTrace);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var r = new Routine { owner = owner, steps = steps };
            if (Resume(r)) routines.Add(r);
        }

        static bool Resume(Routine r)
        {
            try
            {
                if (!r.steps.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Report(e, r.owner, "coroutine");
                return false;
            }
            r.wait = r.steps.Current;
            r.frame = frameCount;
            if (r.wait is WaitForSeconds w) r.until = Time.time + w.seconds;
            return true;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj) doomed.Add((obj, Time.time + t));
        }

        /// <summary>
        /// Destroyed objects get no OnDisable or OnDestroy message here, whereas Unity sends both
        /// to their scripts.
        /// </summary>
        static void Kill(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
                go.transform.SetParent(null);
                objects.Remove(go);
            }
            obj.destroyed = true;
        }

        /// <summary>One physics step: trigger enter and exit for boxes that begin or stop overlapping.</summary>
        static void Step()
        {
            // Unlike Unity, no Rigidbody is needed for a trigger pair, only BoxColliders are
            // tested, rotation is ignored and OnTriggerStay is never sent.
            List<BoxCollider> boxes = objects.Where(o => o.inScene && o.activeInHierarchy)
                .SelectMany(o => o.GetComponents<BoxCollider>()).Where(c => c.enabled).ToList();
            var bounds = boxes.Select(b => b.bounds).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    int la = a.gameObject.layer, lb = b.gameObject.layer;
                    if (!a.isTrigger && !b.isTrigger || Physics.ignored.Contains((Math.Min(la, lb), Math.Max(la, lb))))
                        continue;
                    Vector3 amin = bounds[i].min, amax = bounds[i].max, bmin = bounds[j].min, bmax = bounds[j].max;
                    if (amin.x < bmax.x && amax.x > bmin.x && amin.y < bmax.y && amax.y > bmin.y && amin.z < bmax.z && amax.z > bmin.z)
                        now.Add((a, b));
                }
            var present = new HashSet<Collider>(boxes);
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToList())
                Send(pair, "OnTriggerEnter");
            foreach (var pair in touching.Where(p => !now.Contains(p) && present.Contains(p.Item1) && present.Contains(p.Item2)).ToList())
                Send(pair, "OnTriggerExit");
            touching = now;
        }

        static void Send((Collider a, Collider b) pair, string message)
        {
            foreach (MonoBehaviour s in pair.a.gameObject.GetComponents<MonoBehaviour>()) Call(s, message, pair.b);
            foreach (MonoBehaviour s in pair.b.gameObject.GetComponents<MonoBehaviour>()) Call(s, message, pair.a);
        }

        /// <summary>Copies a whole hierarchy: public fields copied, references inside it pointed at the copies.</summary>
        internal static T Copy<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy;
            copying++;
            try
            {
                copy = CopyTree(source, null, map);
                // Only public instance fields are carried over, while Unity's Instantiate also
                // copies private fields marked SerializeField, which here keep the values a new
                // instance starts with.
                foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                    for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                            f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            }
            finally
            {
                copying--;
            }
            copy.name = source.name + "(Clone)";
            if (position.HasValue)
            {
                copy.transform.localPos = position.Value;
                copy.transform.localRot = rotation.Value;
            }
            Awake(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.SetActive(source.activeSelf);
            copy.transform.SetParent(parent);
            Transform from = source.transform, to = copy.transform;
            to.localPos = from.localPos;
            to.localRot = from.localRot;
            to.localScl = from.localScl;
            map[source] = copy;
            map[from] = to;
            foreach (Component c in source.components.Where(c => c.alive && !(c is Transform)))
            {
                var made = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(made);
                map[c] = made;
            }
            foreach (Transform child in from.children.ToArray())
                CopyTree(child.gameObject, to, map);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object copy) ? copy : o;
                case Array array:
                    var newArray = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++) newArray.SetValue(Remap(array.GetValue(i), map), i);
                    return newArray;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) newList.Add(Remap(item, map));
                    return newList;
                default:
                    return value;
            }
        }
    }
}
