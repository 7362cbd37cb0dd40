/*
 * Finds the first animation step whose name matches exactly and casts it to T; if the type does
 * not match, it still returns true, with a null result.
 */
using BrunoMikoski.AnimationSequencer;
using UnityEngine;

public class PPAnimationSequenceController : AnimationSequencerController
{
    public bool TryGetStepWithName<T>(string name, out T result) where T : AnimationStepBase
    {
        for (int i = 0; i < animationSteps.Length; i++)
        {
            if (animationSteps[i].name == name)
            {
                result = animationSteps[i] as T;
                return true;
            }
        }
        result = null;
        return false;
    }
}
