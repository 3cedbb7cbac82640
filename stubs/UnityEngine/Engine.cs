// Stand-in for the game engine, not the engine itself: the scene and its frame loop (messages,
// coroutines, Instantiate and Destroy). Engine.Frame is the host's call that advances one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static bool inFrame;
        internal static bool building;
        static bool endPhase;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(g => g.inScene).ToList();

        static List<MonoBehaviour> Behaviours() => SceneObjects().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>Host call: runs one fixed step of 0.02 s.</summary>
        public static void Frame()
        {
            inFrame = true;
            Time.frameCount++;
            foreach (MonoBehaviour b in Behaviours()) EnsureStarted(b);
            // Exactly one FixedUpdate pass and one physics step run per frame here, whereas Unity
            // runs as many fixed steps as elapsed time calls for, possibly none.
            Update("FixedUpdate");
            Physics2D.Step();
            Update("Update");
            RunRoutines(false);
            endPhase = true;
            RunRoutines(true);
            endPhase = false;
            foreach (GameObject g in objects.Where(g => !g.destroyed && g.destroyAt <= Time.now + 1e-6).ToList()) DestroyNow(g);
            inFrame = false;
            SceneManagement.SceneManager.LoadPending();
            Input.EndFrame();
        }

        static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.awoken && b.gameObject.inScene && b.gameObject.activeInHierarchy;

        static void EnsureStarted(MonoBehaviour b)
        {
            if (!Runs(b) || b.started) return;
            b.started = true;
            Send(b, "Start");
        }

        static void Update(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                EnsureStarted(b);
                if (Runs(b)) Send(b, message);
            }
        }

        /// <summary>The message's most derived declaration, whatever its access.</summary>
        internal static MethodInfo Method(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
            return methods[(type, name, args)] = found;
        }

        internal static void Send(Component c, string message, params object[] args)
        {
            MethodInfo m = Method(c.GetType(), message, args.Length);
            if (m == null || c.destroyed) return;
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { Report(c, e.InnerException); }
        }

        static void Report(Component c, Exception e) => Console.Error.WriteLine($"Exception in {c.gameObject.name}: {e}");

        /// <summary>Awake, then OnEnable, on a newly active component or object.</summary>
        internal static void Wake(Object target)
        {
            if (building) return;
            var all = target is GameObject g ? g.GetComponentsInChildren<Behaviour>() : new[] { target as Behaviour };
            foreach (Behaviour b in all.Where(b => b != null))
            {
                if (b.destroyed) continue;
                bool first = !b.awoken;
                b.awoken = true;
                if (first) Send(b, "Awake");
                if (b.enabled && !b.destroyed) Send(b, "OnEnable");
            }
        }

        internal static void WakeScene()
        {
            building = false;
            foreach (GameObject g in SceneObjects().Where(g => g.transform.parent == null)) Wake(g);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Coroutine { owner = owner, body = body };
            if (Step(r)) routines.Add(r);
            return r;
        }

        /// <summary>Runs the routine to its next yield; false once it has ended.</summary>
        static bool Step(Coroutine r)
        {
            try
            {
                if (!r.body.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Report(r.owner, e);
                return false;
            }
            object wait = r.body.Current;
            r.endOfFrame = wait is WaitForEndOfFrame;
            r.frameDue = Time.frameCount + (r.endOfFrame && !endPhase ? 0 : 1);
            // Only WaitForSeconds and WaitForEndOfFrame are told apart; any other yielded value, a
            // nested Coroutine included, resumes one frame later, whereas Unity waits for a
            // yielded coroutine to finish.
            r.timeDue = wait is WaitForSeconds w ? Time.now + w.seconds : 0;
            return true;
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (Coroutine r in routines.ToList())
            {
                if (!routines.Contains(r) || r.endOfFrame != endOfFrame || r.frameDue > Time.frameCount || r.timeDue > Time.now + 1e-6) continue;
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy || !Step(r)) routines.Remove(r);
            }
        }

        /// <summary>
        /// g is ignored: the call drops the routines of every destroyed or inactive owner, not only
        /// those on g.
        /// </summary>
        internal static void StopRoutines(GameObject g) =>
            routines.RemoveAll(r => r.owner.destroyed || !r.owner.gameObject.activeInHierarchy);

        internal static void DestroyLater(Object obj, float t)
        {
            GameObject g = obj as GameObject ?? (obj as Component)?.gameObject;
            // A component is removed at once, whatever t is and without OnDestroy, while Unity
            // destroys it after the delay at the end of the frame and sends OnDestroy.
            if (obj is Component c && !(obj is Transform)) { c.destroyed = true; g.components.Remove(c); return; }
            if (g != null) g.destroyAt = Math.Min(g.destroyAt, Time.now + t);
        }

        internal static void DestroyNow(Object obj)
        {
            var g = obj as GameObject;
            if (g == null) { if (obj is Component c) DestroyLater(c, 0); return; }
            if (g.destroyed) return;
            foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
            // Only OnDestroy is sent; Unity first sends OnDisable to enabled behaviours on an
            // active object.
            foreach (Behaviour b in g.components.OfType<Behaviour>().Where(b => b.awoken)) Send(b, "OnDestroy");
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            g.transform.parent?.children.Remove(g.transform);
            objects.Remove(g);
            routines.RemoveAll(r => r.owner.gameObject == g);
        }

        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position ?? source.transform.position;
            copy.transform.rotation = rotation ?? source.transform.rotation;
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                CopyFields(pair.Key, pair.Value, map);
            if (copy.activeInHierarchy) Wake(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.CopyLocal(source.transform);
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var made = (Component)Activator.CreateInstance(c.GetType());
                made.gameObject = copy;
                copy.components.Add(made);
                map[c] = made;
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            if (!source.activeSelf) copy.SetActive(false);
            return copy;
        }

        static bool IsEngineType(Type t) => t.Assembly == typeof(Engine).Assembly && t.Namespace != null;

        /// <summary>Public and [SerializeField] fields of scripts, all fields of engine parts.</summary>
        static IEnumerable<FieldInfo> Serialized(Type type)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute)) && (IsEngineType(t) ? t != typeof(Behaviour) || f.Name.Contains("isEnabled")
                        : f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        yield return f;
        }

        /// <summary>As the engine's serialisation does: no null array, list or serializable class.</summary>
        internal static void FillSerialized(object target)
        {
            foreach (FieldInfo f in Serialized(target.GetType()).Where(f => f.GetValue(target) == null && Copyable(f.FieldType)))
                if (f.FieldType.IsArray) f.SetValue(target, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType != typeof(string) && !typeof(Object).IsAssignableFrom(f.FieldType))
                {
                    f.SetValue(target, Activator.CreateInstance(f.FieldType));
                    FillSerialized(f.GetValue(target));
                }
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Serialized(from.GetType()))
            {
                if (!Copyable(f.FieldType)) continue;
                f.SetValue(to, CopyValue(f.GetValue(from), map));
            }
        }

        static bool Copyable(Type t) => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsArray
            || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) || t.IsDefined(typeof(SerializableAttribute), false);

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                case string _:
                    return value;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case Array a:
                    var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) array.SetValue(CopyValue(a.GetValue(i), map), i);
                    return array;
                case IList list when value.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) copy.Add(CopyValue(item, map));
                    return copy;
            }
            Type type = value.GetType();
            if (type.IsValueType) return value;
            object made = Activator.CreateInstance(type);
            CopyFields(value, made, map);
            return made;
        }
    }
}
