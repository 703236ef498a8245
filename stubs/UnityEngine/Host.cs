// Stand-in for Unity's player loop, not Unity's code: the host-side calls that whoever loads a
// scene (the example, the tests) makes to run frames and clear the world, and the messages
// (Awake, OnEnable, Start, the updates, OnDisable) that Unity sends to scripts by reflection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        internal static int frame;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Frame(float dt)
        {
            frame++;
            Time.deltaTime = dt;
            Time.time += dt;
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
            {
                if (b.live && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            // FixedUpdate and Physics.Step run exactly once a frame with the frame's dt. Unity
            // runs them at its fixed timestep, zero or more times a frame, and there
            // Time.deltaTime inside FixedUpdate is the fixed step.
            Call("FixedUpdate");
            Physics.Step(dt);
            Call("Update");
            foreach (Animator animator in Live<Animator>())
            {
                animator.Step(dt);
            }
            foreach (NavMeshAgent agent in Live<NavMeshAgent>())
            {
                agent.Step(dt);
            }
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.startFrame != frame && coroutines.Contains(co) && (co.wait -= dt) <= 1e-4f && !Step(co))
                {
                    coroutines.Remove(co);
                }
            }
            Call("LateUpdate");
            Input.EndFrame();
            foreach (var pending in destroys.Where(d => d.due <= Time.time + 1e-4f).ToList())
            {
                destroys.Remove(pending);
                DestroyNow(pending.obj);
            }
        }

        /// <summary>Clears the world: objects, coroutines, input and time.</summary>
        public static void Clear()
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList())
            {
                DestroyNow(g);
            }
            objects.Clear();
            coroutines.Clear();
            destroys.Clear();
            Physics.touching.Clear();
            Input.Clear();
            Time.time = 0;
            frame = 0;
        }

        static List<T> Live<T>()
        {
            return objects.SelectMany(g => g.components).Where(c => c.live).OfType<T>().ToList();
        }

        static void Call(string message)
        {
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
            {
                if (b.live && b.started)
                {
                    Send(b, message);
                }
            }
        }

        internal static void Send(Component target, string message, params object[] args)
        {
            if (!methods.TryGetValue((target.GetType(), message), out MethodInfo method))
            {
                for (Type t = target.GetType(); t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethod(message, Members);
                }
                methods[(target.GetType(), message)] = method;
            }
            try
            {
                method?.Invoke(target, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        /// <summary>Runs a coroutine to its next yield; false once it has ended.</summary>
        internal static bool Step(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext())
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return false;
            }
            co.wait = co.routine.Current is WaitForSeconds w ? w.seconds : 0;
            return true;
        }

        internal static void Refresh(GameObject g)
        {
            foreach (Component c in g.components.ToList())
            {
                Refresh(c);
            }
            foreach (Transform child in g.transform.children.ToList())
            {
                Refresh(child.gameObject);
            }
            if (!g.activeInHierarchy)
            {
                coroutines.RemoveAll(co => co.owner.gameObject == g);
            }
        }

        internal static void Refresh(Component c)
        {
            bool active = c.gameObject.activeInHierarchy && !c.destroyed;
            if (active && !c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            bool live = active && (!(c is Behaviour b) || b.enabled);
            if (live != c.live)
            {
                c.live = live;
                Send(c, live ? "OnEnable" : "OnDisable");
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject g && !g.destroyed)
            {
                foreach (Transform child in g.transform.children.ToList())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in g.components.ToList())
                {
                    DestroyNow(c);
                }
                g.destroyed = true;
                g.transform.parent?.children.Remove(g.transform);
                objects.Remove(g);
            }
            else if (obj is Component c && !c.destroyed)
            {
                c.destroyed = true;
                // Destroying a component here sends only OnDisable, whereas Unity also sends
                // OnDestroy.
                Refresh(c);
                coroutines.RemoveAll(co => co.owner == c);
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        /// <summary>Sets the fields that Unity's serializer would create: arrays, lists and serializable classes.</summary>
        internal static void InitSerialized(Component c)
        {
            for (Type t = c.GetType(); t.Assembly != typeof(Host).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Members).Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField))))
                {
                    Type type = f.FieldType;
                    if (f.GetValue(c) != null)
                    {
                        continue;
                    }
                    if (type.IsArray)
                    {
                        f.SetValue(c, Array.CreateInstance(type.GetElementType(), 0));
                    }
                    else if (type.IsClass && type != typeof(string) && type.IsDefined(typeof(SerializableAttribute), false)
                        && !typeof(Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type))
                    {
                        f.SetValue(c, Activator.CreateInstance(type));
                    }
                }
            }
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name + (parent == null ? "(Clone)" : ""));
            copy.active = false;
            copy.tag = original.tag;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component part = (Component)c.Copy();
                part.gameObject = copy;
                part.awoken = part.live = part.started = false;
                copy.components.Add(part);
            }
            copy.transform.parent = parent;
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            foreach (Transform child in original.transform.children)
            {
                Clone(child.gameObject, copy.transform);
            }
            copy.active = original.activeSelf;
            if (parent == null)
            {
                Refresh(copy);
            }
            return copy;
        }
    }
}
