/*
 * Three event structs, each keeping one static instance whose type and payload every Trigger
 * overwrites before passing a copy to MMEventManager. Dispatch goes by struct type, so listeners
 * for PoolPartyClientEvent never receive a PoolPartyEvent even though both use the same enum. The
 * Objects array itself is shared with listeners, not copied.
 */
using UnityEngine;
using MoreMountains.Tools;

public struct PoolPartyEvent
{
    public PoolPartyEventTypes EventType;
    public object[] Objects;
    static PoolPartyEvent BasicEvent; 

    public static void Trigger(PoolPartyEventTypes eventType, params object[] objects)
    {
        BasicEvent.EventType = eventType;
        BasicEvent.Objects = objects;
        MMEventManager.TriggerEvent(BasicEvent);
    }
}

public struct PoolPartyModifierEvent
{
    public PoolPartyModifierEventTypes ModifierEventType;
    public object[] Objects;
    static PoolPartyModifierEvent ModifierEvent; 

    public static void TriggerModifier(PoolPartyModifierEventTypes eventType, params object[] objects)
    {
        ModifierEvent.ModifierEventType = eventType;
        ModifierEvent.Objects = objects;
        MMEventManager.TriggerEvent(ModifierEvent);
    }
}

public struct PoolPartyClientEvent
{
    public PoolPartyEventTypes EventType;
    public object[] Objects;
    static PoolPartyClientEvent BasicEvent; 

    public static void Trigger(PoolPartyEventTypes eventType, params object[] objects)
    {
        BasicEvent.EventType = eventType;
        BasicEvent.Objects = objects;
        MMEventManager.TriggerEvent(BasicEvent);
    }
}
