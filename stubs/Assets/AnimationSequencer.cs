// Stand-in for the animation sequencer asset (BrunoMikoski.AnimationSequencer): a controller holding its
// named steps. Nothing is animated.
using System;
using UnityEngine;

namespace BrunoMikoski.AnimationSequencer
{
    [Serializable]
    public abstract class AnimationStepBase
    {
        public string name;
    }

    public class AnimationSequencerController : MonoBehaviour
    {
        [SerializeField]
        protected AnimationStepBase[] animationSteps;
    }
}
