/*
 * Random match rule asset, created from the PoolParty/RandomRules/BiggerBallRandom_Data asset
 * menu, whose OnTrigger hands off to SizeUpBalls.
 */
using UnityEngine;
using GSPackets;
using PoolParty.Modifiers;

namespace PoolParty.RandomRules
{
    
    [CreateAssetMenu(fileName = "BiggerBallRuleData", menuName = "PoolParty/RandomRules/BiggerBallRandom_Data")]
    public class BiggerBallRandomRule : RandomRuleData
    {
        public override void OnTrigger()
        {
            SizeUpBalls();
        }

        public override void OnUpdate()
        {
        }

        public void SizeUpBalls()
        {
        }
    }
}
