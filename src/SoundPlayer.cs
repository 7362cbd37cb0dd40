/*
 * Plays FMOD events from its game object. One-shot sounds create an instance, attach or position
 * it, start it and release it at once, so FMOD frees it when it finishes. Looping "continuous"
 * sounds are cached in two dictionaries, one keyed by string and one by GUID, so later calls reuse
 * the same instance to update parameters, restart or stop it. A mute flag, read from PlayerPrefs
 * and switched by MuteSfx and UnMuteSfx events, blocks new playback, except for continuous calls
 * flagged as music. Parameter ids resolved once through LinkEventWithParameter are then passed by
 * ref to the parameter overloads.
 */
using System;
using System.Collections.Generic;
using MoreMountains.Tools;
using UnityEngine;
using FMOD;
using FMODUnity;

public class SoundPlayer : MonoBehaviour, MMEventListener<PoolPartyEvent>
{
    /// <summary>
    /// Holds sounds started by name and by EventReference, the latter keyed by its ToString text,
    /// so both kinds share one key space.
    /// </summary>
    private Dictionary<string, FMOD.Studio.EventInstance> currentlyPlaying = new Dictionary<string, FMOD.Studio.EventInstance>();
    /// <summary>
    /// Holds only the instances started through the GUID overload, and only the GUID overloads of
    /// stop reach them.
    /// </summary>
    private Dictionary<GUID, FMOD.Studio.EventInstance> currentlyPlayingByGuid = new Dictionary<GUID, FMOD.Studio.EventInstance>();
    /// <summary>
    /// Keeps the most recent PlayTimer instance so PauseTimer can reach it after it has been
    /// released.
    /// </summary>
    FMOD.Studio.EventInstance timer;
    /// <summary>
    /// Set only by the first object to wake with isMain set; later objects leave it alone.
    /// </summary>
    public static SoundPlayer Instance;

    public bool isMain = false;
    public bool isMusicPlayer = false;
    public bool mute = false;
    protected void Awake()
    {
        if (Instance == null && isMain)
        {
            Instance = this;
        }

        // A value of 2 disables SFX; any other value keeps the mute value set in the inspector.
        if (PlayerPrefs.GetInt("SFXEnable") == 2)
            mute = true;


    }

    public void PlayTimer(string soundName, bool attachedToObject = false)
    {
        if (mute)
            return;

        var instance = RuntimeManager.CreateInstance(soundName);
        if (attachedToObject == true)
            RuntimeManager.AttachInstanceToGameObject(instance, transform, GetComponent<Rigidbody>());
        else
            instance.set3DAttributes(FMODUnity.RuntimeUtils.To3DAttributes(gameObject));
        instance.start();
        // Releasing right after start hands cleanup to FMOD when playback ends, but the handle
        // stays usable until then, which is what lets the timer be paused.
        instance.release();
        timer = instance;
    }

    public void PauseTimer(bool value)
    {
        timer.setPaused(value);
    }

    public void PlaySound(string soundName, bool attachedToObject = false)
    {
        if (mute)
            return;

        var instance = RuntimeManager.CreateInstance(soundName);
        if (attachedToObject == true)
            RuntimeManager.AttachInstanceToGameObject(instance, transform, GetComponent<Rigidbody>());
        else
            instance.set3DAttributes(FMODUnity.RuntimeUtils.To3DAttributes(gameObject));
        instance.start();
        instance.release();
    }

    public void PlaySound(GUID soundGUID, bool attachedToObject = false)
    {
        if (mute)
            return;

        var instance = RuntimeManager.CreateInstance(soundGUID);
        if (attachedToObject == true)
            RuntimeManager.AttachInstanceToGameObject(instance, transform, GetComponent<Rigidbody>());
        else
            instance.set3DAttributes(FMODUnity.RuntimeUtils.To3DAttributes(gameObject));
        instance.start();
        instance.release();
    }

    public void PlaySound(string soundName, Vector3 pos)
    {
        if (mute)
            return;

        var instance = RuntimeManager.CreateInstance(soundName);
        instance.set3DAttributes(FMODUnity.RuntimeUtils.To3DAttributes(pos));
        instance.start();
        instance.release();
    }

    public void PlaySound(string soundName, ref FMOD.Studio.PARAMETER_ID parameterId, bool activate, float min, float max)
    {
        if (mute)
            return;

        var instance = RuntimeManager.CreateInstance(soundName);
        // The flag selects between the two bounds; for example, activate true with min 0 and max 1
        // sets the parameter to 1.
        instance.setParameterByID(parameterId, activate ? max : min);
        instance.set3DAttributes(RuntimeUtils.To3DAttributes(gameObject));
        instance.start();
        instance.release();
    }

    public void PlaySound(string soundName, ref FMOD.Studio.PARAMETER_ID parameterId, bool activate, float min, float max, ref FMOD.Studio.PARAMETER_ID secondParameterId, float value)
    {
        if (mute)
            return;

        var instance = RuntimeManager.CreateInstance(soundName);
        instance.setParameterByID(parameterId, activate ? max : min);
        instance.setParameterByID(secondParameterId, value);
        instance.set3DAttributes(RuntimeUtils.To3DAttributes(gameObject));
        instance.start();
        instance.release();
    }

    public void PlaySound(string soundName, ref FMOD.Studio.PARAMETER_ID parameterId, float force)
    {
        if (mute)
            return;

        var instance = RuntimeManager.CreateInstance(soundName);
        instance.setParameterByID(parameterId, force);
        instance.set3DAttributes(RuntimeUtils.To3DAttributes(gameObject));
        instance.start();
        instance.release();
    }

    public void UpdateContiniousSound(string soundName, ref FMOD.Studio.PARAMETER_ID parameterId, float value)
    {
        // Acts only on a sound already cached by name, and never starts or creates one.
        if (currentlyPlaying.ContainsKey(soundName))
        {
            currentlyPlaying[soundName].set3DAttributes(RuntimeUtils.To3DAttributes(gameObject));
            currentlyPlaying[soundName].setParameterByID(parameterId, value);
        }
    }

    public void PlayContiniousSound(string soundName, bool music = false)
    {
        // Music calls bypass the SFX mute.
        if (mute == true && music == false)
            return;
        // The first call creates the instance, attaches it, starts it and caches it without
        // releasing it, so it stays alive for reuse.
        if (currentlyPlaying.ContainsKey(soundName) == false)
        {
            var instance = RuntimeManager.CreateInstance(soundName);
            RuntimeManager.AttachInstanceToGameObject(instance, transform, GetComponent<Rigidbody>());
            instance.start();
            currentlyPlaying.Add(soundName, instance);
        }
        else
        {
            // Later calls refresh the position and restart the sound only if IsPlaying reports it
            // stopped, so repeated calls do not restart a running loop.
            currentlyPlaying[soundName].set3DAttributes(RuntimeUtils.To3DAttributes(gameObject));
            if (IsPlaying(currentlyPlaying[soundName]) == false)
                currentlyPlaying[soundName].start();
        }
    }

    public void PlayContiniousSound(GUID soundGUID, bool music = false)
    {
        if (mute == true && music == false)
            return;
        if (currentlyPlayingByGuid.ContainsKey(soundGUID) == false)
        {
            var instance = RuntimeManager.CreateInstance(soundGUID);
            RuntimeManager.AttachInstanceToGameObject(instance, transform, GetComponent<Rigidbody>());
            instance.start();
            currentlyPlayingByGuid.Add(soundGUID, instance);
        }
        else
        {
            currentlyPlayingByGuid[soundGUID].set3DAttributes(RuntimeUtils.To3DAttributes(gameObject));
            if (IsPlaying(currentlyPlayingByGuid[soundGUID]) == false)
                currentlyPlayingByGuid[soundGUID].start();
        }
    }

    public void PlayContiniousSound(EventReference sound, bool music = false)
    {
        if (mute == true && music == false)
            return;
        if (currentlyPlaying.ContainsKey(sound.ToString()) == false)
        {
            // Created from the GUID but cached under the text key, so it must be stopped through
            // the string overloads using sound.ToString().
            var instance = RuntimeManager.CreateInstance(sound.Guid);
            RuntimeManager.AttachInstanceToGameObject(instance, transform, GetComponent<Rigidbody>());
            instance.start();
            currentlyPlaying.Add(sound.ToString(), instance);
        }
        else
        {
            currentlyPlaying[sound.ToString()].set3DAttributes(RuntimeUtils.To3DAttributes(gameObject));
            if (IsPlaying(currentlyPlaying[sound.ToString()]) == false)
                currentlyPlaying[sound.ToString()].start();
        }
    }

    public void PlayContiniousSound(string soundName, ref FMOD.Studio.PARAMETER_ID parameterId, float force)
    {
        // Unlike the music-capable overloads, this one honours mute unconditionally.
        if (mute)
            return;
        if (currentlyPlaying.ContainsKey(soundName) == false)
        {
            var instance = RuntimeManager.CreateInstance(soundName);
            RuntimeManager.AttachInstanceToGameObject(instance, transform, GetComponent<Rigidbody>());
            // The parameter is set before start, so the first audible frame already uses it.
            instance.setParameterByID(parameterId, force);
            instance.start();
            currentlyPlaying.Add(soundName, instance);
        }
        else
        {
            currentlyPlaying[soundName].set3DAttributes(RuntimeUtils.To3DAttributes(gameObject));
            currentlyPlaying[soundName].setParameterByID(parameterId, force);
            if (IsPlaying(currentlyPlaying[soundName]) == false)
                currentlyPlaying[soundName].start();
        }
    }

    public void PlayContiniousSound(string soundName, ref FMOD.Studio.PARAMETER_ID parameterId, float value, ref FMOD.Studio.PARAMETER_ID secondParameterId, float secondValue)
    {
        if (mute)
            return;

        if (currentlyPlaying.ContainsKey(soundName) == false)
        {
            var instance = RuntimeManager.CreateInstance(soundName);
            RuntimeManager.AttachInstanceToGameObject(instance, transform, GetComponent<Rigidbody>());
            instance.setParameterByID(parameterId, value);
            instance.setParameterByID(secondParameterId, secondValue);
            instance.start();
            currentlyPlaying.Add(soundName, instance);
        }
        else
        {
            currentlyPlaying[soundName].set3DAttributes(RuntimeUtils.To3DAttributes(gameObject));
            currentlyPlaying[soundName].setParameterByID(parameterId, value);
            currentlyPlaying[soundName].setParameterByID(secondParameterId, secondValue);
            if (IsPlaying(currentlyPlaying[soundName]) == false)
                currentlyPlaying[soundName].start();
        }
    }

    public void StopContiniousSound(string soundName)
    {
        if (currentlyPlaying.ContainsKey(soundName) == true)
            currentlyPlaying[soundName].stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
    }

    public void StopContiniousSound(GUID soundGUID)
    {
        if (currentlyPlayingByGuid.ContainsKey(soundGUID) == true)
            currentlyPlayingByGuid[soundGUID].stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
    }

    public void StopContiniousSoundNoFadeout(string soundName)
    {
        if (currentlyPlaying.ContainsKey(soundName) == true)
        {
            // An immediate stop also releases the instance and drops it from the cache, so the
            // next play creates a fresh instance.
            currentlyPlaying[soundName].stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
            currentlyPlaying[soundName].release();
            currentlyPlaying.Remove(soundName);
        }
    }

    public void StopContiniousSoundNoFadeout(GUID soundGUID)
    {
        if (currentlyPlayingByGuid.ContainsKey(soundGUID) == true)
        {
            currentlyPlayingByGuid[soundGUID].stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
            currentlyPlayingByGuid[soundGUID].release();
            currentlyPlayingByGuid.Remove(soundGUID);
        }
    }

    public void StopAllContiniousSounds()
    {
        // Everything is stopped with fadeout but stays cached, so it can be restarted later.
        foreach (var item in currentlyPlaying)
        {
            item.Value.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        }
        foreach (var item in currentlyPlayingByGuid)
        {
            item.Value.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        }
    }

    public void LinkEventWithParameter(string soundName, string parameterName, ref FMOD.Studio.PARAMETER_ID parameterId)
    {
        // Resolves the parameter by name on the event description and writes its id back through
        // ref, so callers can pass the id to the play and update overloads.
        var eventDescription = FMODUnity.RuntimeManager.GetEventDescription(soundName);
        FMOD.Studio.PARAMETER_DESCRIPTION parameterDescription;
        eventDescription.getParameterDescriptionByName(parameterName, out parameterDescription);
        parameterId = parameterDescription.id;
    }

    public void LinkEventWithParameter(string soundName, string parameterName, ref FMOD.Studio.PARAMETER_ID parameterId, string secondParameterName, ref FMOD.Studio.PARAMETER_ID secondParameterId)
    {
        var eventDescription = FMODUnity.RuntimeManager.GetEventDescription(soundName);
        FMOD.Studio.PARAMETER_DESCRIPTION parameterDescription;
        eventDescription.getParameterDescriptionByName(parameterName, out parameterDescription);
        parameterId = parameterDescription.id;
        // The same out variable is reused for the second lookup, since the first id has already
        // been copied out.
        eventDescription.getParameterDescriptionByName(secondParameterName, out parameterDescription);
        secondParameterId = parameterDescription.id;
    }

    private bool IsPlaying(FMOD.Studio.EventInstance instance)
    {
        FMOD.Studio.PLAYBACK_STATE state;
        instance.getPlaybackState(out state);
        // Starting, sustaining and stopping all count as playing, so a sound that is fading out is
        // not restarted.
        return state != FMOD.Studio.PLAYBACK_STATE.STOPPED;
    }

    /// <summary>
    /// Checks only the name cache, returning false for unknown names and for sounds cached by GUID.
    /// </summary>
    public bool IsContiniusSoundPlaying(string soundName)
    {
        if (currentlyPlaying.ContainsKey(soundName))
        {
            FMOD.Studio.PLAYBACK_STATE state;
            currentlyPlaying[soundName].getPlaybackState(out state);
            return state != FMOD.Studio.PLAYBACK_STATE.STOPPED;
        }
        return false;
    }

    public void OnMMEvent(PoolPartyEvent poolPartyEvent)
    {
        switch (poolPartyEvent.EventType)
        {
            case PoolPartyEventTypes.MuteSfx:
                // A music player keeps its loops running; the mute flag is still set, but
                // music-flagged calls ignore it.
                if(!isMusicPlayer)
                    StopAllContiniousSounds();
                mute = true;
                break;
            case PoolPartyEventTypes.UnMuteSfx:
                // Unmuting does not restart loops stopped on mute; they resume only on their next
                // play call.
                mute = false;
                break;
            default:
                break;
        }
    }

    private void OnEnable()
    {
        // Events are received only while the component is enabled.
        this.MMEventStartListening<PoolPartyEvent>();
    }

    private void OnDisable()
    {
        this.MMEventStopListening<PoolPartyEvent>();
    }
}
