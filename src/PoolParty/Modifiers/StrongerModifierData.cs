/*
 * Stronger modifier asset, created from the PoolParty/Modifier menu; GetModifierType returns the
 * base ModifierData type.
 */
using System;
using UnityEngine;

namespace PoolParty.Modifiers
{
    [CreateAssetMenu(fileName = "StrongerModifierData", menuName = "PoolParty/Modifier/StrongerModifier_Data")]
    public class StrongerModifierData : ModifierData
    {
        public override Type GetModifierType()
        {
            return typeof(ModifierData);
        }
    }
}
