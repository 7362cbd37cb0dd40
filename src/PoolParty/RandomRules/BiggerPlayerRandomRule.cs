/*
 * Random match rule asset, created from the PoolParty/RandomRules/BiggerPlayerRandom_Data asset
 * menu, whose OnTrigger hands off to GrowPlayer.
 */
using UnityEngine;
using GSPackets;
using PoolParty.Modifiers;
using PoolParty.PlayerComponents;

namespace PoolParty.RandomRules
{
    [CreateAssetMenu(fileName = "BiggerPlayerRandomData", menuName = "PoolParty/RandomRules/BiggerPlayerRandom_Data")]
    public class BiggerPlayerRandomRule : RandomRuleData
    {
        public override void OnTrigger()
        {
            GrowPlayer();
        }

        public override void OnUpdate()
        {
        }

        public void GrowPlayer()
        {
        }
    }
}
