/*
 * Faster-walk modifier asset, created from the PoolParty/Modifier menu, that adds a moveSpeed
 * value; GetModifierType returns the base ModifierData type.
 */
using System;
using UnityEngine;

namespace PoolParty.Modifiers
{
    [CreateAssetMenu(fileName = "FasterWalkModifierData", menuName = "PoolParty/Modifier/FasterWalkModifier_Data")]
    public class FasterWalkModifierData : ModifierData
    {
        public float moveSpeed;
        public override Type GetModifierType()
        {
            return typeof(ModifierData);
        }
        
    }
}
