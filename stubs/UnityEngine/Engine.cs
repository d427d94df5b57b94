// Stand-in for the Unity engine's player loop: the scene table, Awake/OnEnable/Start/Update/OnGUI/
// OnDisable in Unity's order, coroutines, scene loads, and the input the start program feeds in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each Frame advances time by this fixed step, so Time.deltaTime is always 1/30 s here.
        /// Unity instead measures it from the real frame time.
        /// </summary>
        public const float step = 1f / 30f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static List<MonoBehaviour> deferred;
        internal static string pendingLevel;
        public static string currentScene;
        public static int frameCount;
        public static bool quit;

        public static void Load(string scene)
        {
            Action build = Scene(scene);
            foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.keep).ToList()) Destroy(o);
            deferred = new List<MonoBehaviour>();
            currentScene = scene;
            try { build(); }
            finally
            {
                List<MonoBehaviour> built = deferred;
                deferred = null;
                foreach (MonoBehaviour mb in built)
                    if (!mb.destroyed && !mb.gameObject.prefab && mb.gameObject.activeInHierarchy && !mb.awoken) Wake(mb);
            }
        }

        internal static Action Scene(string scene)
        {
            Action build;
            if (!scenes.TryGetValue(scene, out build)) throw new ArgumentException("No scene named " + scene);
            return build;
        }

        // Marks an object built for a scene as a prefab: kept out of the scene, only copied.
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children) Prefab(child.gameObject);
            return go;
        }

        public static void Reset()
        {
            foreach (GameObject o in objects.Where(o => o.transform.parent == null).ToList()) Destroy(o);
            coroutines.Clear();
            pendingLevel = null;
            quit = false;
            Time.time = 0;
            frameCount = 0;
            Input.Clear();
        }

        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = step;
            Time.time += step;
            foreach (MonoBehaviour mb in Live())
                if (!mb.started && Alive(mb)) { mb.started = true; Call(mb, "Start"); }
            // Unlike Unity, this loop never calls FixedUpdate or LateUpdate. A frame runs only
            // Start, Update, coroutine steps and OnGUI.
            foreach (MonoBehaviour mb in Live()) if (Alive(mb) && mb.started) Call(mb, "Update");
            foreach (Coroutine c in coroutines.ToList()) Step(c);
            coroutines.RemoveAll(c => c.done);
            GUI.BeginFrame();
            // Unity may call OnGUI several times in one frame, once per GUI event such as layout
            // and repaint. Here it runs exactly once per frame.
            foreach (MonoBehaviour mb in Live()) if (Alive(mb) && mb.started) Call(mb, "OnGUI");
            GUI.EndFrame();
            Input.Clear();
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                Load(level);
            }
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds && !quit; t += step) Frame();
        }

        /// <summary>
        /// On quitting, Unity follows OnApplicationQuit with OnDisable and OnDestroy as the scene
        /// unloads. This calls only OnApplicationQuit and destroys nothing.
        /// </summary>
        public static void Shutdown()
        {
            foreach (MonoBehaviour mb in Live()) Call(mb, "OnApplicationQuit");
        }

        private static List<MonoBehaviour> Live()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>())
                .Where(mb => mb.enabled && mb.awoken).ToList();
        }

        private static bool Alive(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        internal static void Call(MonoBehaviour mb, string name)
        {
            string key = mb.GetType().FullName + "." + name;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (System.Type t = mb.GetType(); t != null && method == null; t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
                methods[key] = method;
            }
            if (method == null) return;
            IEnumerator routine = method.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null) as IEnumerator;
            if (routine != null) StartCoroutine(mb, routine);
        }

        internal static void Added(MonoBehaviour mb)
        {
            if (mb == null) return;
            if (deferred != null) deferred.Add(mb);
            else if (!mb.gameObject.prefab && mb.gameObject.activeInHierarchy) Wake(mb);
        }

        private static void Wake(MonoBehaviour mb)
        {
            mb.awoken = true;
            Call(mb, "Awake");
            if (mb.enabled && !mb.destroyed) Call(mb, "OnEnable");
        }

        private static IEnumerable<GameObject> Tree(GameObject go)
        {
            return new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));
        }

        private static IEnumerable<GameObject> ActiveTree(GameObject go)
        {
            return new[] { go }.Concat(go.transform.children.Where(c => c.gameObject.active).SelectMany(c => ActiveTree(c.gameObject)));
        }

        internal static void Activate(GameObject go, bool nowActive)
        {
            if (deferred != null) return;
            foreach (GameObject o in ActiveTree(go).ToList())
                foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().ToList())
                {
                    if (nowActive && !mb.awoken) Wake(mb);
                    else if (mb.enabled && mb.awoken) Call(mb, nowActive ? "OnEnable" : "OnDisable");
                }
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.rotation = original.transform.rotation;
            foreach (Component c in original.components.Skip(1))
            {
                Component component = (Component)c.Copy();
                MonoBehaviour mb = component as MonoBehaviour;
                if (mb != null) mb.awoken = mb.started = false;
                copy.Attach(component);
            }
            foreach (Transform child in original.transform.children) Clone(child.gameObject, copy.transform);
            if (parent == null && deferred == null)
                foreach (GameObject o in Tree(copy).Where(o => o.activeInHierarchy).ToList())
                    foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().ToList()) Wake(mb);
            else if (parent == null)
                deferred.AddRange(Tree(copy).SelectMany(o => o.components.OfType<MonoBehaviour>()));
            return copy;
        }

        /// <summary>
        /// Unity's Object.Destroy waits until after the current update loop before the object goes.
        /// Here the callbacks run and the object leaves Engine.objects at once, so later code in
        /// the same frame no longer finds it.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                // As in Unity, every behaviour of the tree is disabled before any of it is gone.
                List<GameObject> tree = Tree(go).ToList();
                foreach (GameObject o in tree.Where(o => o.activeInHierarchy).ToList())
                    foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().Where(mb => mb.awoken && mb.enabled).ToList()) Call(mb, "OnDisable");
                foreach (GameObject o in tree)
                {
                    foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().Where(mb => mb.awoken).ToList()) Call(mb, "OnDestroy");
                    o.components.ForEach(c => c.destroyed = true);
                    o.destroyed = true;
                    objects.Remove(o);
                }
                if (go.transform.parent != null && !go.transform.parent.gameObject.destroyed) go.transform.parent = null;
                return;
            }
            Component component = (Component)obj;
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null && behaviour.awoken)
            {
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy) Call(behaviour, "OnDisable");
                Call(behaviour, "OnDestroy");
            }
            component.destroyed = true;
            if (!(component is Transform)) component.gameObject.components.Remove(component);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        private static void Step(Coroutine c)
        {
            if (c.done) return;
            if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; return; }
            if (frameCount < c.resumeFrame || Time.time < c.resumeTime || (c.waitFor != null && !c.waitFor.done)) return;
            c.waitFor = null;
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                if (!top.MoveNext()) { c.stack.Pop(); continue; }
                object yielded = top.Current;
                IEnumerator nested = yielded as IEnumerator;
                if (nested != null) { c.stack.Push(nested); continue; }
                Coroutine other = yielded as Coroutine;
                if (other != null && other.done) continue;
                WaitForSeconds wait = yielded as WaitForSeconds;
                c.waitFor = other;
                c.resumeFrame = frameCount + 1;
                c.resumeTime = wait != null ? Time.time + wait.seconds : 0;
                return;
            }
            c.done = true;
        }

        // The start program's input: each holds for the next frame only.
        public static void Click(string text) { GUI.pending = new GUI.Pending { text = text }; }
        public static void Click(float x, float y) { GUI.pending = new GUI.Pending { point = new Vector2(x, y) }; }
        public static void ClickControl(int index) { GUI.pending = new GUI.Pending { index = index }; }
        public static void Type(int field, string text) { GUI.typed = new KeyValuePair<int, string>(field, text); }
        public static void Key(KeyCode key) { Input.keys.Add(key); }

        public static void Touch(float x, float y, TouchPhase phase)
        {
            Vector2 position = new Vector2(x, y);
            Input.touches.Add(new Touch { position = position, deltaPosition = position - Input.lastTouch, phase = phase });
            Input.lastTouch = position;
        }

        public static GameObject Find(string path)
        {
            string[] parts = path.Split(new[] { '/' }, 2);
            GameObject root = objects.FirstOrDefault(o => o.transform.parent == null && o.name == parts[0]);
            if (root == null || parts.Length == 1) return root;
            Transform found = root.transform.Find(parts[1]);
            return found == null ? null : found.gameObject;
        }

        // A uGUI Button's onClick, as a tap on it; false when it isn't shown or can't be clicked.
        public static bool Press(string path)
        {
            GameObject go = Find(path);
            Button button = go == null ? null : go.GetComponent<Button>();
            if (button == null || !go.activeInHierarchy || !button.interactable) return false;
            button.onClick.Invoke();
            return true;
        }

        // An InputField typed into and left, as a player does.
        public static bool Write(string path, string text)
        {
            GameObject go = Find(path);
            InputField field = go == null ? null : go.GetComponent<InputField>();
            if (field == null || !go.activeInHierarchy) return false;
            field.text = text;
            field.onEndEdit.Invoke(text);
            return true;
        }

        public static string Path(GameObject go)
        {
            return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
        }

        public static string Show()
        {
            StringBuilder screen = new StringBuilder("== " + currentScene + ", frame " + frameCount + " ==\n");
            foreach (string line in GUI.lastFrame) screen.Append(line).Append('\n');
            List<GameObject> shown = objects.Where(o => o.activeInHierarchy).ToList();
            foreach (Text text in shown.Select(o => o.GetComponent<Text>()).Where(t => t != null && t.enabled && t.color.a > 0 && !string.IsNullOrEmpty(t.text)))
                screen.Append("  text ").Append(Path(text.gameObject)).Append(": ").Append(text.text.Replace("\n", " | ")).Append('\n');
            foreach (Button button in shown.Select(o => o.GetComponent<Button>()).Where(b => b != null && b.interactable))
                screen.Append("  ui button ").Append(Path(button.gameObject)).Append('\n');
            Camera camera = Camera.main;
            foreach (SpriteRenderer sprite in shown.Select(o => o.GetComponent<SpriteRenderer>()).Where(s => s != null && s.sprite != null && camera != null))
            {
                Vector3 p = camera.WorldToScreenPoint(sprite.transform.position);
                screen.Append("  sprite ").Append(sprite.sprite.name).Append(" at ").Append((int)p.x).Append(' ').Append((int)p.y).Append('\n');
            }
            return screen.ToString();
        }
    }
}
