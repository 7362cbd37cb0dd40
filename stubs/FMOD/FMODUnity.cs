// Stand-in for FMOD's Unity integration (FMODUnity), over the FMOD stand-in: events are found by path, or by
// GUID as the path "{guid}", and made on first use.
using System;
using System.Collections.Generic;
using FMOD;
using FMOD.Studio;
using UnityEngine;

namespace FMODUnity
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class EventRefAttribute : Attribute
    {
    }

    public struct EventReference
    {
        public GUID Guid;

        public override string ToString() => "{" + Guid + "}";
    }

    public static class RuntimeManager
    {
        private static readonly Dictionary<string, EventDescriptionState> events = new Dictionary<string, EventDescriptionState>();

        public static FMOD.Studio.System StudioSystem => default(FMOD.Studio.System);

        /// <summary>
        /// Any path, known or not, gets a description made on first use. FMODUnity throws
        /// EventNotFoundException for an event no bank holds.
        /// </summary>
        public static EventDescription GetEventDescription(string path)
        {
            if (!events.TryGetValue(path, out var description))
            {
                description = new EventDescriptionState();
                events[path] = description;
            }
            return new EventDescription { state = description };
        }

        public static EventDescription GetEventDescription(GUID guid) => GetEventDescription("{" + guid + "}");

        public static EventInstance CreateInstance(string path) => GetEventDescription(path).createInstance();

        public static EventInstance CreateInstance(GUID guid) => GetEventDescription(guid).createInstance();

        /// <summary>
        /// The position is set once here; FMODUnity keeps it following the transform.
        /// </summary>
        public static void AttachInstanceToGameObject(EventInstance instance, Transform transform, Rigidbody rigidBody)
        {
            instance.set3DAttributes(RuntimeUtils.To3DAttributes(transform.position));
        }
    }

    public static class RuntimeUtils
    {
        public static ATTRIBUTES_3D To3DAttributes(GameObject gameObject) => To3DAttributes(gameObject.transform.position);

        public static ATTRIBUTES_3D To3DAttributes(Vector3 position)
        {
            return new ATTRIBUTES_3D { position = new VECTOR { x = position.x, y = position.y, z = position.z } };
        }
    }
}
