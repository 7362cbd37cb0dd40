// Stand-in for the Unity engine (UnityEngine): the host's side of the engine. The engine would run the
// frames, fill the inspector's fields and quit; here the host (the example's Program or a test) does it
// through this class.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static readonly HashSet<KeyCode> pressedKeys = new HashSet<KeyCode>();
        internal static float time;
        internal static int frame;

        private const BindingFlags AnyInstance =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // One frame of deltaTime seconds: Start before a behaviour's first Update, Update, then the
        // coroutines whose wait is over.
        public static void Frame(float deltaTime)
        {
            frame++;
            time += deltaTime;
            foreach (var behaviour in LiveBehaviours())
            {
                if (behaviour.destroyed || !behaviour.enabledNow)
                {
                    continue;
                }
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
                Call(behaviour, "Update");
            }
            foreach (var behaviour in LiveBehaviours())
            {
                foreach (var routine in behaviour.routines.ToArray())
                {
                    if (behaviour.enabledNow && routine.lastFrame < frame && routine.resumeAt <= time)
                    {
                        routine.Step(behaviour);
                    }
                }
            }
            pressedKeys.Clear();
        }

        // The key reads as pressed down in the next frame.
        public static void PressKey(KeyCode key)
        {
            pressedKeys.Add(key);
        }

        // Puts an asset where Resources.Load finds it.
        public static void AddResource(string path, Object asset)
        {
            resources[path] = asset;
        }

        // Fills a field as the engine's deserializer does, private [SerializeField] ones included.
        public static void SetField(object target, string fieldName, object value)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(fieldName, AnyInstance);
                if (field != null)
                {
                    field.SetValue(target, value);
                    return;
                }
            }
            throw new MissingFieldException(target.GetType().Name, fieldName);
        }

        // OnApplicationQuit on every behaviour, then every object goes.
        public static void Quit()
        {
            foreach (var behaviour in LiveBehaviours())
            {
                Call(behaviour, "OnApplicationQuit");
            }
            DestroyAll();
        }

        // A new, empty world: no objects, resources, stored prefs, pressed keys or scene.
        public static void Reset()
        {
            DestroyAll();
            resources.Clear();
            pressedKeys.Clear();
            PlayerPrefs.DeleteAll();
            SceneManager.Reset();
            time = 0f;
            frame = 0;
        }

        private static void DestroyAll()
        {
            foreach (var gameObject in objects.ToArray())
            {
                Object.Destroy(gameObject);
            }
        }

        private static List<MonoBehaviour> LiveBehaviours()
        {
            var result = new List<MonoBehaviour>();
            foreach (var gameObject in objects.ToArray())
            {
                if (gameObject.Live)
                {
                    result.AddRange(gameObject.Behaviours());
                }
            }
            return result;
        }

        // The engine calls a message method by name, whatever its access; the most derived one wins.
        internal static void Call(object target, string methodName)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(methodName, AnyInstance, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    try
                    {
                        method.Invoke(target, null);
                    }
                    catch (TargetInvocationException e)
                    {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                    return;
                }
            }
        }

        // Lists and arrays that the engine serializes start empty, not null.
        internal static void FillSerializedFields(object target)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(AnyInstance))
                {
                    bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField), false);
                    if (!serialized || field.IsInitOnly || field.GetValue(target) != null)
                    {
                        continue;
                    }
                    Type fieldType = field.FieldType;
                    if (fieldType.IsArray)
                    {
                        field.SetValue(target, Array.CreateInstance(fieldType.GetElementType(), 0));
                    }
                    else if (fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        field.SetValue(target, Activator.CreateInstance(fieldType));
                    }
                }
            }
        }
    }
}
