// Stand-in for the Unity engine (UnityEngine): the engine is a host these machines lack. This file holds
// Object, GameObject, Component, Behaviour and MonoBehaviour, doing the work the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // Like the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        /// <summary>Deferred to the end of the frame, as the engine does.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null) EngineHost.pendingDestroy.Add(obj);
        }

        internal virtual void DestroyNow() { destroyed = true; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static Object Instantiate(Object original)
        {
            if (original is GameObject go) return go.Clone();
            if (original is Component c) return c.gameObject.Clone().GetComponent(c.GetType());
            throw new ArgumentException("Instantiate takes a GameObject or a Component");
        }

        public override string ToString() { return name; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            EngineHost.roots.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) EngineHost.HierarchyChanged(this, !was);
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is Behaviour b) EngineHost.Added(b);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }

        public IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            for (int i = 0; i < transform.childCount; i++)
                foreach (var g in transform.GetChild(i).gameObject.SelfAndDescendants()) yield return g;
        }

        /// <summary>A deep copy with children and components; references inside the copy point into the copy.</summary>
        internal GameObject Clone()
        {
            var map = new Dictionary<object, object>();
            var copy = CloneTree(map);
            foreach (var pair in map)
                if (pair.Key is Component src && !(src is Transform)) RemapFields(src, (Component)pair.Value, map);
            foreach (var g in copy.SelfAndDescendants())
                if (g.activeInHierarchy) EngineHost.HierarchyChanged(g, true, false);
            return copy;
        }

        GameObject CloneTree(Dictionary<object, object> map)
        {
            // The copy and its children keep their names; Unity's Instantiate adds "(Clone)" to
            // the name of the top copy.
            var copy = new GameObject(name) { active = active, tag = tag };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.CopyLocal(transform);
            foreach (var c in components)
            {
                if (c is Transform) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(cc);
                map[c] = cc;
            }
            for (int i = 0; i < transform.childCount; i++)
            {
                var child = transform.GetChild(i).gameObject.CloneTree(map);
                EngineHost.roots.Remove(child);
                child.transform.SetParentRaw(copy.transform);
            }
            EngineHost.roots.Remove(copy);
            EngineHost.roots.Add(copy);
            return copy;
        }

        /// <summary>The script's own fields; a behaviour's engine state stays new but for enabled.</summary>
        static void RemapFields(Component src, Component dst, Dictionary<object, object> map)
        {
            if (src is Behaviour b) ((Behaviour)dst).enabled = b.enabled;
            // Every field is copied, private and non-serialized ones too, and lists and other
            // objects by reference; Unity copies only serialized fields, giving the copy its own
            // lists, and leaves the others at their defaults.
            for (var t = src.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    var v = f.GetValue(src);
                    f.SetValue(dst, v != null && map.TryGetValue(v, out var mapped) ? mapped : v);
                }
        }

        /// <summary>
        /// Sends no OnDestroy to the destroyed behaviours; Unity calls OnDestroy on the scripts of
        /// objects that have been active.
        /// </summary>
        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (activeInHierarchy) EngineHost.HierarchyChanged(this, false);
            foreach (var g in SelfAndDescendants().ToList())
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
            transform.SetParentRaw(null);
            EngineHost.roots.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        /// <summary>
        /// No OnDestroy is sent here either, unlike Unity.
        /// </summary>
        internal override void DestroyNow()
        {
            if (this is Behaviour b && b.enabled && gameObject.activeInHierarchy) EngineHost.Send(b, "OnDisable");
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, started;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (awoken && gameObject.activeInHierarchy) EngineHost.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            EngineHost.coroutines.Add(c);
            c.Step(EngineHost.Phase.Now);
            return c;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            var m = GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }

        public static void print(object message) { Debug.Log(message); }
    }
}
