// Stand-in for the Unity engine (UnityEngine): not the engine, a plain stand-in that runs the game's scripts
// outside it. Objects, components and game objects, with the engine's lifecycle (see EngineHost).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        /// <summary>
        /// Unity delays destruction to the end of the current frame and then calls OnDestroy; here
        /// the object is marked destroyed at once, so it compares equal to null straight after this
        /// call, and OnDestroy is never called.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                gameObject.Destroy();
            }
            else if (obj is Component component)
            {
                component.Destroy();
            }
            else if (!(obj is null))
            {
                obj.destroyed = true;
            }
        }

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = x is null || x.destroyed;
            bool yNull = y is null || y.destroyed;
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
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

        internal virtual void Destroy()
        {
            destroyed = true;
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool enabledNow;
        internal bool started;
        internal readonly List<Routine> routines = new List<Routine>();

        public void StartCoroutine(IEnumerator routine)
        {
            var running = new Routine { steps = routine };
            routines.Add(running);
            running.Step(this);
        }

        internal void Disable()
        {
            if (enabledNow)
            {
                enabledNow = false;
                routines.Clear();
                EngineHost.Call(this, "OnDisable");
            }
        }

        internal override void Destroy()
        {
            Disable();
            base.Destroy();
        }

        internal class Routine
        {
            public IEnumerator steps;
            public float resumeAt;
            public int lastFrame;

            // Runs the coroutine to its next yield; WaitForSeconds sets when it runs again.
            public void Step(MonoBehaviour owner)
            {
                lastFrame = EngineHost.frame;
                if (!steps.MoveNext())
                {
                    owner.routines.Remove(this);
                    return;
                }
                var wait = steps.Current as WaitForSeconds;
                resumeAt = EngineHost.time + (wait == null ? 0f : wait.seconds);
            }
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            // Unity calls Awake and OnEnable on a new ScriptableObject; this stub calls neither
            // and only fills serialized fields through EngineHost.
            var instance = (T)Activator.CreateInstance(typeof(T), true);
            EngineHost.FillSerializedFields(instance);
            return instance;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            EngineHost.objects.Add(this);
        }

        internal bool Live => active && !destroyed;

        public T AddComponent<T>() where T : Component
        {
            var component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            EngineHost.FillSerializedFields(component);
            components.Add(component);
            if (Live && component is MonoBehaviour behaviour)
            {
                Enable(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public void SetActive(bool value)
        {
            if (value == active || destroyed)
            {
                return;
            }
            active = value;
            foreach (var behaviour in Behaviours())
            {
                if (value)
                {
                    Enable(behaviour);
                }
                else
                {
                    behaviour.Disable();
                }
            }
        }

        internal List<MonoBehaviour> Behaviours()
        {
            var result = new List<MonoBehaviour>();
            foreach (var component in components)
            {
                if (component is MonoBehaviour behaviour)
                {
                    result.Add(behaviour);
                }
            }
            return result;
        }

        // Awake the first time a behaviour's object is active, then OnEnable, one behaviour after the other.
        private static void Enable(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                EngineHost.Call(behaviour, "Awake");
            }
            if (!behaviour.enabledNow && !behaviour.destroyed)
            {
                behaviour.enabledNow = true;
                EngineHost.Call(behaviour, "OnEnable");
            }
        }

        internal void Destroy()
        {
            if (destroyed)
            {
                return;
            }
            foreach (var behaviour in Behaviours())
            {
                behaviour.Disable();
            }
            foreach (var component in components)
            {
                component.destroyed = true;
            }
            destroyed = true;
            EngineHost.objects.Remove(this);
        }
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
    }

    public class Rigidbody : Component
    {
    }

    public class Renderer : Component
    {
        private Material ownMaterial;

        // The renderer's own material, made on first use, so that changes affect this renderer alone.
        public Material material
        {
            get
            {
                if (ownMaterial == null)
                {
                    ownMaterial = new Material();
                }
                return ownMaterial;
            }
            set
            {
                ownMaterial = value;
            }
        }
    }
}
