/*
 * Spike modifier asset, created from the PoolParty/Modifier menu; GetModifierType returns the base
 * ModifierData type.
 */
using System;
using UnityEngine;

namespace PoolParty.Modifiers
{
    [CreateAssetMenu(fileName = "SpikeModifierData", menuName = "PoolParty/Modifier/SpikeModifier_Data")]
    public class SpikeModifierData : ModifierData
    {
        public override Type GetModifierType()
        {
            return typeof(ModifierData);
        }
    }
}
