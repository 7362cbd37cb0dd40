/*
 * Hot potato modifier asset, created from the PoolParty/Modifier menu; GetModifierType returns the
 * base ModifierData type.
 */
using System;
using UnityEngine;

namespace PoolParty.Modifiers
{
    [CreateAssetMenu(fileName = "HotPotatoModifierData", menuName = "PoolParty/Modifier/HotPotatoModifier_Data")]
    public class HotPotatoModifierData : ModifierData
    {
        public override Type GetModifierType()
        {
            return typeof(ModifierData);
        }
    }
}
