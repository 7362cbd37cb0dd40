// Stand-in for the serializable dictionary asset: a Dictionary that the engine's inspector can edit.
using System;
using System.Collections.Generic;

[Serializable]
public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>
{
}
