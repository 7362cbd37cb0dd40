/*
 * Bigger modifier asset, created from the PoolParty/Modifier menu; GetModifierType returns the
 * base ModifierData type.
 */
using System;
using UnityEngine;

namespace PoolParty.Modifiers
{
    [CreateAssetMenu(fileName = "BiggerModifierData", menuName = "PoolParty/Modifier/BiggerModifier_Data")]
    public class BiggerModifierData : ModifierData
    {
        public override Type GetModifierType()
        {
            return typeof(ModifierData);
        }
    }
}
