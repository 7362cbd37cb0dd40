// Stand-in for the FMOD Studio audio engine's C# API (FMOD, FMOD.Studio): a sound device, not rebuilt. It
// makes no sound. Event instances keep what they are told (playing, paused, parameters, 3D position) and
// answer through the API's own getters; copies of an instance share one state, and a default instance
// answers ERR_INVALID_HANDLE.
using System.Collections.Generic;

namespace FMOD
{
    public enum RESULT
    {
        OK,
        ERR_INVALID_HANDLE
    }

    public struct GUID
    {
        private readonly System.Guid value;

        public GUID(System.Guid value)
        {
            this.value = value;
        }

        public override string ToString() => value.ToString();
    }

    public struct VECTOR
    {
        public float x;
        public float y;
        public float z;
    }

    public struct ATTRIBUTES_3D
    {
        public VECTOR position;
    }
}

namespace FMOD.Studio
{
    public enum STOP_MODE
    {
        ALLOWFADEOUT,
        IMMEDIATE
    }

    public enum PLAYBACK_STATE
    {
        PLAYING,
        SUSTAINING,
        STOPPED,
        STARTING,
        STOPPING
    }

    public struct PARAMETER_ID
    {
        public uint data1;
        public uint data2;
    }

    public struct PARAMETER_DESCRIPTION
    {
        public string name;
        public PARAMETER_ID id;
    }

    public struct EventInstance
    {
        internal EventInstanceState state;

        /// <summary>
        /// The state turns PLAYING at once here; in FMOD it reads STARTING until the system's next
        /// update.
        /// </summary>
        public RESULT start() => Set(s => s.playback = PLAYBACK_STATE.PLAYING);

        /// <summary>
        /// The mode is ignored and the state turns STOPPED at once. In FMOD, ALLOWFADEOUT reads
        /// STOPPING while the event fades out.
        /// </summary>
        public RESULT stop(STOP_MODE mode)
        {
            return Set(s =>
            {
                s.playback = PLAYBACK_STATE.STOPPED;
                s.FreeIfDone();
            });
        }

        // A released instance is freed once it has stopped.
        public RESULT release()
        {
            return Set(s =>
            {
                s.released = true;
                s.FreeIfDone();
            });
        }

        public RESULT setPaused(bool paused) => Set(s => s.paused = paused);

        public RESULT getPaused(out bool paused)
        {
            paused = state != null && state.paused;
            return Answer();
        }

        public RESULT set3DAttributes(ATTRIBUTES_3D attributes) => Set(s => s.attributes = attributes);

        public RESULT get3DAttributes(out ATTRIBUTES_3D attributes)
        {
            attributes = state == null ? default(ATTRIBUTES_3D) : state.attributes;
            return Answer();
        }

        public RESULT setParameterByID(PARAMETER_ID id, float value) => Set(s => s.parameters[id] = value);

        public RESULT getParameterByID(PARAMETER_ID id, out float value)
        {
            value = 0f;
            if (state != null)
            {
                state.parameters.TryGetValue(id, out value);
            }
            return Answer();
        }

        public RESULT getPlaybackState(out PLAYBACK_STATE playbackState)
        {
            playbackState = state == null ? PLAYBACK_STATE.STOPPED : state.playback;
            return Answer();
        }

        private RESULT Set(global::System.Action<EventInstanceState> change)
        {
            if (state != null)
            {
                change(state);
            }
            return Answer();
        }

        private RESULT Answer() => state == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
    }

    internal class EventInstanceState
    {
        public EventDescriptionState description;
        public PLAYBACK_STATE playback = PLAYBACK_STATE.STOPPED;
        public bool paused;
        public bool released;
        public ATTRIBUTES_3D attributes;
        public readonly Dictionary<PARAMETER_ID, float> parameters = new Dictionary<PARAMETER_ID, float>();

        public void FreeIfDone()
        {
            if (released && playback == PLAYBACK_STATE.STOPPED)
            {
                // This only removes the instance from the description's list, so copies of the
                // handle still answer OK. FMOD answers ERR_INVALID_HANDLE for a freed instance.
                description.instances.Remove(this);
            }
        }
    }

    public struct EventDescription
    {
        internal EventDescriptionState state;

        public RESULT getParameterDescriptionByName(string name, out PARAMETER_DESCRIPTION parameter)
        {
            parameter = default(PARAMETER_DESCRIPTION);
            if (state == null)
            {
                return RESULT.ERR_INVALID_HANDLE;
            }
            // A name the event lacks gets a fresh ID here; FMOD returns an error instead.
            if (!state.parameterIds.TryGetValue(name, out uint id))
            {
                id = ++EventDescriptionState.lastParameterId;
                state.parameterIds[name] = id;
            }
            parameter = new PARAMETER_DESCRIPTION { name = name, id = new PARAMETER_ID { data1 = id } };
            return RESULT.OK;
        }

        // The instances of this event that are not yet freed.
        public RESULT getInstanceList(out EventInstance[] array)
        {
            var list = new List<EventInstance>();
            if (state != null)
            {
                foreach (var instance in state.instances)
                {
                    list.Add(new EventInstance { state = instance });
                }
            }
            array = list.ToArray();
            return state == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        internal EventInstance createInstance()
        {
            var instance = new EventInstanceState { description = state };
            state.instances.Add(instance);
            return new EventInstance { state = instance };
        }
    }

    internal class EventDescriptionState
    {
        internal static uint lastParameterId;

        public readonly Dictionary<string, uint> parameterIds = new Dictionary<string, uint>();
        public readonly List<EventInstanceState> instances = new List<EventInstanceState>();
    }

    // The studio system's global parameters.
    public struct System
    {
        private static readonly Dictionary<string, float> globalParameters = new Dictionary<string, float>();

        /// <summary>
        /// Any name is accepted here, even on a default handle; FMOD fails for a name that is not a
        /// global parameter.
        /// </summary>
        public RESULT setParameterByName(string name, float value)
        {
            globalParameters[name] = value;
            return RESULT.OK;
        }

        public RESULT getParameterByName(string name, out float value)
        {
            globalParameters.TryGetValue(name, out value);
            return RESULT.OK;
        }
    }
}
