/*
 * Random match rule asset, created from the PoolParty/RandomRules/AddModifierRandom_Data menu,
 * that holds a ModifierData reference set in the inspector; OnTrigger hands off to AddModifier.
 */
using UnityEngine;
using PoolParty.Modifiers;
using PoolParty.PlayerComponents;

namespace PoolParty.RandomRules
{
    [CreateAssetMenu(fileName = "AddModifierRuleData", menuName = "PoolParty/RandomRules/AddModifierRandom_Data")]
    public class AddModifierRandomRule : RandomRuleData
    {
        public ModifierData modifier;
        public override void OnTrigger()
        {
            AddModifier();
        }

        public override void OnUpdate()
        {
        }

        public void AddModifier()
        {
        }
    }
}
