// Engine stand-in: the simulated player loop. Frames are run by the host (RunFrame/Run), never slept,
// so the same input gives the same run. Messages are found by reflection as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, float time)> pendingDestroy = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        static float fixedTime;
        internal static bool quitting;
        internal static event Action FrameEnded;

        class InvokeEntry { public MonoBehaviour owner; public string name; public float time; public float repeat; }

        // ---- host calls ----
        /// <summary>Runs one frame: Start, FixedUpdate steps, Update, Invoke, coroutines, LateUpdate, OnGUI, end of frame, Destroy.</summary>
        public static void RunFrame()
        {
            Time.BeginFrame();
            Input.BeginFrame();
            SceneManager.ProcessPending();
            RunStarts();
            float step = Time.fixedDeltaTime;
            while (fixedTime + step <= Time.time + 1e-6f)
            {
                fixedTime += step;
                Time.inFixed = true;
                Broadcast("FixedUpdate");
                Time.inFixed = false;
            }
            Broadcast("Update");
            RunInvokes();
            RunCoroutines(false);
            Broadcast("LateUpdate");
            // OnGUI runs exactly once per frame here, unlike Unity, which calls it several times
            // per frame, once for the layout event and again for repaint and each input event.
            Broadcast("OnGUI");
            GUI.EndFrame();
            RunCoroutines(true);
            RunDestroys();
            FrameEnded?.Invoke();
            PlayerPrefs.Flush();
        }
        /// <summary>Runs frames until the given game time (scaled by Time.timeScale only through deltaTime) has passed.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds * Time.FrameRate - 1e-3f);
            for (int i = 0; i < frames && !quitting; i++) RunFrame();
        }
        public static void RunFrames(int frames) { for (int i = 0; i < frames && !quitting; i++) RunFrame(); }
        /// <summary>The host ends the run: OnApplicationQuit, then OnDisable/OnDestroy as the player closes.</summary>
        public static void Quit()
        {
            if (quitting) return;
            quitting = true;
            Broadcast("OnApplicationQuit", null, true);
            PlayerPrefs.Save();
        }
        public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused, true); PlayerPrefs.Flush(); }
        /// <summary>Makes a host-built object a prefab asset: out of the scene, no messages, kept across scene loads.</summary>
        public static GameObject Asset(GameObject go) { SetAsset(go, true); return go; }
        /// <summary>Forgets every object and timer, as a new start of the player (tests).</summary>
        public static void Reset()
        {
            foreach (var g in objects.ToArray()) g.destroyed = true;
            foreach (var b in behaviours) b.destroyed = true;
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear();
            fixedTime = 0; quitting = false;
            Time.Reset(); Input.Reset(); SceneManager.Reset(); GUI.Reset(); PlayerPrefs.Reload();
        }

        // ---- object model ----
        internal static void Register(GameObject go) { objects.Add(go); }
        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(o => !o.destroyed).ToList();
        internal static bool IsBlankable(Type t) => !t.IsAbstract && !t.IsInterface && typeof(Component).IsAssignableFrom(t)
            && !typeof(MonoBehaviour).IsAssignableFrom(t) && t != typeof(Component) && t != typeof(Behaviour);

        internal static void SetAsset(GameObject go, bool asset)
        {
            go.isAsset = asset;
            if (asset) objects.Remove(go); else if (!objects.Contains(go)) objects.Add(go);
            foreach (var c in go.transform.children) SetAsset(c.gameObject, asset);
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                if (!mb.gameObject.isAsset && mb.gameObject.activeInHierarchy) Awaken(mb);
            }
        }
        static void Awaken(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", null); }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable", null);
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (go.isAsset) return;
            var list = new List<MonoBehaviour>();
            CollectBehaviours(go, list);
            foreach (var mb in list)
            {
                if (mb.destroyed) continue;
                if (nowActive) Awaken(mb);
                else
                {
                    if (mb.enabled && mb.awoken) Call(mb, "OnDisable", null);
                    StopCoroutines(mb, c => true);
                }
            }
        }
        static void CollectBehaviours(GameObject go, List<MonoBehaviour> list)
        {
            // Children that stay inactive by their own flag are not affected.
            list.AddRange(go.components.OfType<MonoBehaviour>());
            foreach (var ch in go.transform.children.ToArray()) if (ch.gameObject.activeSelf) CollectBehaviours(ch.gameObject, list);
        }
        internal static void EnabledChanged(MonoBehaviour mb, bool enabled)
        {
            if (enabled) Awaken(mb); else if (mb.awoken) Call(mb, "OnDisable", null);
        }

        internal static void ScheduleDestroy(Object obj, float t) => pendingDestroy.Add((obj, Time.time + t));
        static void RunDestroys()
        {
            var due = pendingDestroy.Where(p => p.time <= Time.time + 1e-6f).ToList();
            pendingDestroy.RemoveAll(p => p.time <= Time.time + 1e-6f);
            foreach (var p in due) DestroyNow(p.obj);
        }
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var ch in go.transform.children.ToArray()) DestroyNow(ch.gameObject);
                bool active = go.activeInHierarchy;
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (active && mb.enabled && mb.awoken) Call(mb, "OnDisable", null);
                    if (mb.awoken) Call(mb, "OnDestroy", null);
                    mb.destroyed = true;
                }
                foreach (var c in go.components) c.destroyed = true;
                go.transform.parentRef?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable", null);
                    Call(mb, "OnDestroy", null);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
            behaviours.RemoveAll(b => b.destroyed);
        }

        // Destroys the scene's objects that are not DontDestroyOnLoad (a scene load).
        internal static void UnloadScene()
        {
            foreach (var go in objects.Where(o => o.transform.parent == null && !o.dontDestroyOnLoad).ToList()) DestroyNow(go);
        }

        // Instantiate: copies the hierarchy and its components; references inside the copied hierarchy point at the copies.
        internal static Object Clone(Object original, Transform parent)
        {
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null) { var copy = original.ShallowCopy(); copy.destroyed = false; return copy; }
            var map = new Dictionary<Object, Object>();
            var root = CloneTree(srcGo, map);
            root.name = srcGo.name + "(Clone)";
            foreach (var pair in map.ToList()) if (pair.Key is Component sc) CopyFields(sc, (Component)pair.Value, map);
            if (parent != null) root.transform.SetParent(parent, false);
            SetAsset(root, parent != null && parent.gameObject.isAsset);
            if (!root.isAsset)
                foreach (var c in root.GetComponentsInChildren<MonoBehaviour>(true)) ComponentAdded(c);
            return original is GameObject ? root : map[original];
        }
        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false) { layer = src.layer, tag = src.tag, activeSelfFlag = src.activeSelfFlag };
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (var c in src.components.Skip(1))
            {
                if (c.destroyed) continue;
                Component copy = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType(), true) : (Component)c.ShallowCopy();
                copy.gameObjectRef = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var ch in src.transform.children)
            {
                var cc = CloneTree(ch.gameObject, map);
                cc.transform.parentRef = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Transform st)
            {
                var dt = (Transform)dst;
                dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale;
                if (st is RectTransform sr && dt is RectTransform dr) dr.sizeDelta = sr.sizeDelta;
                return;
            }
            bool script = src is MonoBehaviour;
            for (Type t = src.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.Name == "gameObjectRef") continue;
                    // A script keeps only its serialized fields, as a prefab does.
                    if (script && t.Assembly != typeof(EngineHost).Assembly && !(f.IsPublic || f.IsDefined(typeof(SerializeField))) ) continue;
                    if (script && f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (script && t.Assembly == typeof(EngineHost).Assembly && f.DeclaringType == typeof(MonoBehaviour)) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
        }
        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            // Arrays of primitives and any other plain objects, such as serializable class
            // instances, are returned unchanged, so the clone and the original share them; Unity
            // gives an instantiated copy its own copies of serialized arrays and serializable
            // classes.
            if (v is Array a && a.GetType().GetElementType() is Type et && !et.IsPrimitive)
            {
                var na = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
                return na;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in list) nl.Add(Remap(e, map));
                return nl;
            }
            return v;
        }

        // ---- messages ----
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out var m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            methodCache[(type, name)] = m;
            return m;
        }
        internal static bool Call(MonoBehaviour mb, string name, object arg)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null) return false;
            try
            {
                var ps = m.GetParameters();
                object r = m.Invoke(mb, ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) });
                if (r is IEnumerator e) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
            return true;
        }
        static bool Live(MonoBehaviour mb) => !mb.destroyed && !mb.gameObject.isAsset && mb.enabled && mb.gameObject.activeInHierarchy;
        static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var todo = behaviours.Where(b => !b.started && Live(b)).ToList();
                if (todo.Count == 0) return;
                foreach (var b in todo) if (!b.started && Live(b)) { b.started = true; Call(b, "Start", null); }
            }
        }
        static void Broadcast(string message, object arg = null, bool all = false)
        {
            foreach (var b in behaviours.ToArray())
                if (all ? !b.destroyed && !b.gameObject.isAsset : (b.started && Live(b))) Call(b, message, arg);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }
        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.Where(c => c.owner == (object)owner && which(c)).ToList()) c.done = true;
        }
        static void Advance(Coroutine c)
        {
            c.waitFor = null; c.endOfFrame = false;
            while (!c.done)
            {
                if (c.owner.destroyed) { c.done = true; return; }
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); c.done = true; return; }
                if (c.done) return;
                if (!more) { c.stack.Pop(); if (c.stack.Count == 0) c.done = true; continue; }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { c.stack.Push(nested); continue; }
                c.yieldFrame = Time.frameCount;
                if (y is WaitForSeconds w) c.resumeTime = Time.time + w.seconds;
                else if (y is WaitForEndOfFrame) c.endOfFrame = true;
                c.waitFor = y;
                return;
            }
        }
        static bool Ready(Coroutine c)
        {
            switch (c.waitFor)
            {
                case WaitForSeconds _: return Time.time >= c.resumeTime - 1e-5f;
                case Coroutine other: return other.done;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                case AsyncOperation op: return op.isDone;
                default: return c.yieldFrame < Time.frameCount;
            }
        }
        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done || c.endOfFrame != endOfFrame) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (endOfFrame || Ready(c)) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour owner, string name, float time, float repeat) =>
            invokes.Add(new InvokeEntry { owner = owner, name = name, time = Time.time + time, repeat = repeat });
        internal static void CancelInvoke(MonoBehaviour owner, string name) =>
            invokes.RemoveAll(i => i.owner == (object)owner && (name == null || i.name == name));
        internal static bool IsInvoking(MonoBehaviour owner, string name) =>
            invokes.Any(i => i.owner == (object)owner && (name == null || i.name == name));
        static void RunInvokes()
        {
            foreach (var i in invokes.OrderBy(i => i.time).ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (i.time > Time.time + 1e-5f) continue;
                if (i.repeat > 0) i.time += i.repeat; else invokes.Remove(i);
                if (i.owner.gameObject.activeInHierarchy && i.owner.enabled) Call(i.owner, i.name, null);
            }
        }
    }
}
