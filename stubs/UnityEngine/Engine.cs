// Stand-in for the Unity engine's player loop: the life cycle of behaviours, frames, coroutines,
// Instantiate's copies, Destroy, scene loading through the host's builders, and the input the
// host feeds. Unity itself can't be had here; this runs the game's scripts as it would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static int nextId;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool loading;
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<object, Action> builders = new Dictionary<object, Action>();
        static object sceneToLoad;
        static int frame, requestFrame;

        /// <summary>The GUI.Label texts drawn in the last frame.</summary>
        public static readonly List<string> Labels = new List<string>();

        /// <summary>Prints a line of Debug.Log or of a stand-in.</summary>
        public static void Print(string line) { Console.WriteLine(line); }

        /// <summary>Registers the builder of a scene, by build index or by name.</summary>
        public static void AddScene(object key, Action builder) { builders[key] = builder; }

        public static void LoadScene(object key)
        {
            if (!builders.ContainsKey(key))
            {
                Print("error: scene " + key + " is not in the build");
                return;
            }
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) DestroyNow(go);
            loading = true;
            try { builders[key](); }
            finally { loading = false; }
            foreach (GameObject go in objects.ToList())
                if (go.activeInHierarchy) foreach (Component c in go.components.ToList()) Wake(c);
        }

        internal static void RequestScene(object key) { sceneToLoad = key; requestFrame = frame; }

        /// <summary>One frame of 1/30 s real time: Start, Update, coroutines, animators and particles,
        /// LateUpdate, trigger contacts, OnGUI, then a scene requested before the last whole frame,
        /// then destroys, so that what the new scene's Awakes destroy gets no Start.</summary>
        public static void Frame()
        {
            frame++;
            Time.Advance();
            if (Input.pressed) Physics.MouseDown();
            for (bool any = true; any;)
            {
                any = false;
                foreach (MonoBehaviour b in Behaviours().Where(b => !b.started).ToList())
                    if (!b.started && Live(b)) { b.started = any = true; Call(b, "Start"); }
            }
            foreach (MonoBehaviour b in Behaviours().ToList()) if (b.started && Live(b)) Call(b, "Update");
            foreach (Coroutine c in coroutines.ToList()) if (coroutines.Contains(c) && c.startFrame != frame) c.Step();
            foreach (ITick a in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<ITick>().ToList())
                if (!(a is Behaviour b) || b.enabled) a.Tick();
            foreach (MonoBehaviour b in Behaviours().ToList()) if (b.started && Live(b)) Call(b, "LateUpdate");
            Physics.Contacts();
            Labels.Clear();
            // OnGUI runs once a frame here, while Unity calls it once for each GUI event, which is
            // at least twice a frame for layout and repaint.
            foreach (MonoBehaviour b in Behaviours().ToList()) if (b.started && Live(b)) Call(b, "OnGUI");
            Input.pressed = Input.released = false;
            if (sceneToLoad != null && frame > requestFrame + 1)
            {
                object key = sceneToLoad;
                sceneToLoad = null;
                LoadScene(key);
            }
            foreach (Object o in toDestroy.ToList()) DestroyNow(o);
            toDestroy.Clear();
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.awoken && b.enabled);
        }

        static bool Live(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo found)) methods[(type, name)] = found = Lookup(type, name);
            return found;
        }

        static MethodInfo Lookup(Type type, string name)
        {
            for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                if (m != null) return m;
            }
            return null;
        }

        /// <summary>Calls a message method if the script has it; an exception is printed and the
        /// frame goes on, as Unity logs it.</summary>
        internal static void Call(Component c, string method, params object[] args)
        {
            var m = c is MonoBehaviour ? FindMethod(c.GetType(), method) : null;
            if (m == null || m.GetParameters().Length != args.Length) return;
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException, c.GetType().Name + "." + method); }
        }

        public static void LogException(Exception e, string where)
        {
            Print("error: " + e.GetType().Name + " in " + where + ": " + e.Message);
        }

        /// <summary>Sends the message to every script on the object.</summary>
        internal static void SendMessage(GameObject go, string method, params object[] args)
        {
            foreach (Component c in go.components.ToList()) Call(c, method, args);
        }

        internal static void Wake(Component c)
        {
            if (!(c is Behaviour b) || b.awoken || b.destroyed) return;
            b.awoken = true;
            Call(b, "Awake");
            if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (loading) return;
            foreach (GameObject g in ActiveTree(go).ToList())
            {
                foreach (Component c in g.components.ToList())
                {
                    if (!(c is Behaviour b)) continue;
                    if (nowActive)
                    {
                        if (!b.awoken) Wake(b);
                        else if (b.enabled) Call(b, "OnEnable");
                    }
                    else if (b.awoken)
                    {
                        coroutines.RemoveAll(r => r.owner == b);
                        if (b.enabled) Call(b, "OnDisable");
                    }
                }
            }
        }

        static IEnumerable<GameObject> ActiveTree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) foreach (GameObject g in ActiveTree(child.gameObject)) yield return g;
        }

        internal static void Destroy(Object obj)
        {
            if (obj != null && !toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            IEnumerable<Component> comps = go != null
                ? go.transform.GetComponentsInChildren(typeof(Component), true)
                : new[] { (Component)obj };
            foreach (Component c in comps.ToList())
            {
                if (c is Behaviour b && b.awoken)
                {
                    coroutines.RemoveAll(r => r.owner == b);
                    if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnDisable");
                    Call(b, "OnDestroy");
                }
                c.destroyed = true;
            }
            if (go == null)
            {
                ((Component)obj).gameObject.components.Remove((Component)obj);
                return;
            }
            foreach (Transform t in go.transform.GetComponentsInChildren(typeof(Transform), true))
            {
                t.gameObject.destroyed = true;
                objects.Remove(t.gameObject);
            }
            go.transform.SetParent(null);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var c = new Coroutine { owner = owner, routine = routine, methodName = methodName, startFrame = frame };
            coroutines.Add(c);
            c.Advance();
            return c;
        }

        /// <summary>Copies the original's whole hierarchy: serialized fields copied, references into
        /// the copied hierarchy pointed at the copies. With awake the copy wakes at once; the pools
        /// place it first and then activate it.</summary>
        internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation, bool awake) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(source, map);
            foreach (var pair in map.ToList()) if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            if (!awake) copy.activeField = false;
            else if (!loading && copy.activeSelf)
                foreach (Component c in copy.transform.GetComponentsInChildren(typeof(Component), false)) Wake(c);
            return (T)map[original];
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, activeField = source.activeField };
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = Clone(child.gameObject, map);
                childCopy.transform.parentField = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
                    if (t.Assembly != typeof(Engine).Assembly && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
        }

        /// <summary>As Unity's serializer does, a new component's serialized fields of
        /// [Serializable] classes, arrays and lists hold new empty values instead of null.</summary>
        internal static void InitSerialized(object target)
        {
            for (Type t = target.GetType(); t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || !f.IsPublic && !f.IsDefined(typeof(SerializeField), false) || f.GetValue(target) != null) continue;
                    Type ft = f.FieldType;
                    if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) || ft.IsDefined(typeof(SerializableAttribute), false) && ft.IsClass && !typeof(Object).IsAssignableFrom(ft)
                        && !typeof(Delegate).IsAssignableFrom(ft) && ft != typeof(string) && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        object v = Activator.CreateInstance(ft);
                        f.SetValue(target, v);
                        if (!ft.IsGenericType) InitSerialized(v);
                    }
                }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            // Delegate fields are copied here, and any target in the copied hierarchy is swapped
            // for its copy. Unity's serializer does not keep delegates, so a clone there gets the
            // field's initial value.
            if (v is Delegate d)
                return Delegate.Combine(d.GetInvocationList().Select(x =>
                    x.Target is Object t && map.ContainsKey(t) ? Delegate.CreateDelegate(x.GetType(), map[t], x.Method) : x).ToArray());
            if (v is Array a)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object item in list) n.Add(CopyValue(item, map));
                return n;
            }
            if (v.GetType().IsDefined(typeof(SerializableAttribute), false) && v.GetType().Assembly != typeof(object).Assembly && v.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null)
            {
                object n = Activator.CreateInstance(v.GetType(), true);
                CopyFields(v, n, map);
                return n;
            }
            // Any other reference, such as a Dictionary in a public field, is shared between the
            // original and the copy in this stub. Unity does not serialize such a field, so its
            // clone keeps its own initial value.
            return v;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal int startFrame;
        internal bool done;
        float resumeAt;
        Coroutine waitFor;

        internal void Step()
        {
            if (waitFor != null && !waitFor.done) return;
            if (Time.time < resumeAt) return;
            Advance();
        }

        internal void Advance()
        {
            waitFor = null;
            resumeAt = 0;
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Engine.LogException(e, owner.GetType().Name + " coroutine"); more = false; }
            if (!more)
            {
                done = true;
                Engine.coroutines.Remove(this);
                foreach (Coroutine parent in Engine.coroutines.Where(c => c.waitFor == this).ToList()) parent.Advance();
                return;
            }
            object y = routine.Current;
            if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
            else if (y is Coroutine c) waitFor = c;
            else if (y is IEnumerator e) waitFor = owner.StartCoroutine(e);
        }
    }
}
