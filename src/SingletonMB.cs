/*
 * Awake stores each new behaviour as Instance, replacing any earlier one, then calls Initialize.
 */
using UnityEngine;

public class SingletonMB<T> : MonoBehaviour where T : SingletonMB<T>
{
    public static T Instance { get; private set; }

    protected virtual void Awake()
    {
        Instance = (T)this;
        Initialize();
    }

    protected virtual void Initialize()
    {
    }

    protected virtual void OnApplicationQuit()
    {
    }
}
