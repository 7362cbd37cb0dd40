/*
 * Maps each modifier type to its data asset in a serializable dictionary held by a singleton
 * component.
 */
using PoolParty.Modifiers;
using UnityEngine;

public class ModifierDataInventory : SingletonMB<ModifierDataInventory>
{
    public ModifierDataDictionary ModifiersPerType = new ModifierDataDictionary();
}

[System.Serializable]
public class ModifierDataDictionary : SerializableDictionary<ModifierDataType, ModifierData> { }
