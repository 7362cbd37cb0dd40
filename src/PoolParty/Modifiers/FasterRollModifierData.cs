/*
 * Faster-roll modifier asset, created from the PoolParty/Modifier menu; GetModifierType returns
 * the base ModifierData type.
 */
using System;
using UnityEngine;

namespace PoolParty.Modifiers
{
    [CreateAssetMenu(fileName = "FasterRollModifierData", menuName = "PoolParty/Modifier/FasterRollModifier_Data")]
    public class FasterRollModifierData : ModifierData
    {
        public override Type GetModifierType()
        {
            return typeof(ModifierData);
        }
    }
}
