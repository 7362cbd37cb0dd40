/*
 * Abstract ScriptableObject base for random match rule assets: weight, icon and presentation
 * prefab fields, plus OnTrigger and OnUpdate hooks that each subclass must implement.
 */
using UnityEngine;

namespace PoolParty.RandomRules
{
    [CreateAssetMenu(fileName = "RandomRulesData", menuName = "PoolParty/RandomRules/RandomRules_Data")]
    public abstract class RandomRuleData : ScriptableObject
    {
        public float weight;
        public Sprite icon;
        public RandomRulePresentation presentationPrefab;

        public abstract void OnTrigger();
        public abstract void OnUpdate();
    }
}
