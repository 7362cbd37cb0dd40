/*
 * Inspector-editable map from each player state to two arrays of states: those it lists as unable
 * to do and those it lists to cancel. Other code does the evaluating; this component only stores
 * the data.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class PlayerStateRules : MonoBehaviour
    {
        [System.Serializable]
        public class DictionaryStateRules : SerializableDictionary<PlayerState, StateRules> { }
        [System.Serializable]
        public class StateRules
        {
            public PlayerState[] StatesCannotDo;
            public PlayerState[] StatesToCancel;
        }

        public DictionaryStateRules RulesPerState = new DictionaryStateRules();
    }
}
