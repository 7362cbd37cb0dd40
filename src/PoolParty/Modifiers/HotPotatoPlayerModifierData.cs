/*
 * Hot potato player modifier asset whose GetModifierType returns ModifierData. Three FMOD event
 * paths, which can be changed in the inspector through the EventRef picker, name the potato, spark
 * and switch sounds. The defaults hold only until an asset overrides them.
 */
using FMODUnity;
using System;
using UnityEngine;

namespace PoolParty.Modifiers
{
    [CreateAssetMenu(fileName = "HotPotatoPlayerModifierData", menuName = "PoolParty/Modifier/HotPotatoPlayerModifier_Data")]
    public class HotPotatoPlayerModifierData : ModifierData
    {
        public override Type GetModifierType()
        {
            return typeof(ModifierData);
        }

        [EventRef] public string hotPotatoSoundEvent = "event:/Ball/Potato/Potato";
        [EventRef] public string randomSparkSoundEvent = "event:/Ball/Potato/Spark";
        [EventRef] public string passThePotatoSoundEvent = "event:/Ball/Potato/Potato_switch";
        
    }
}
