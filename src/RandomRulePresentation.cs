using MoreMountains.CorgiEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Timed teardown: once started as a coroutine, DisplayCoroutine waits displayTime seconds, then
/// starts a second wait of killTime seconds, and then destroys this object.
/// </summary>
public class RandomRulePresentation : MonoBehaviour
{
    public float displayTime;

    public float killTime;
    public IEnumerator DisplayCoroutine()
    {
        yield return new WaitForSeconds(displayTime);

        StartCoroutine(KillPresentation());
    }

    public IEnumerator KillPresentation()
    {
        yield return new WaitForSeconds(killTime);

        Destroy(gameObject);
    }
}
