/*
 * Abstract ScriptableObject base for player and ball modifier assets. It holds identity (Type,
 * ball flag, ball and player modifier kinds), lifetime settings (loss on death, duration, ammo),
 * 2D and 3D icons, a selection weight, links to other modifiers and an FMOD trigger sound.
 * Subclasses supply GetModifierType.
 */
using FMODUnity;
using System;
using System.Collections.Generic;
using PoolParty.PlayerComponents;
using UnityEngine;

namespace PoolParty.Modifiers
{
    [CreateAssetMenu(fileName = "ModifierData", menuName = "PoolParty/Modifier/Modifier_Data")]
    public abstract class ModifierData : ScriptableObject
    {
        public ModifierDataType Type;

        public bool isBallModifier;
        public BallModifierType bmType;
        public PlayerModifierType pmType;
        public bool loseModifierOnDeath;
        
        public bool hasDuration;
        public float duration;

        public bool hasAmmo;
        public int maxAmmo;

        public Sprite modifierIcon;
        public Mesh modifier3dIcon;

        public float weight;

        /// <summary>
        /// Each list references other ModifierData assets, assigned in the inspector.
        /// </summary>
        public List<ModifierData> complementaryModifier;
        public List<ModifierData> excludedModifier;
        public List<ModifierData> requiredModifier;

        public bool hasSoundEffect;
        [EventRef] public string triggerSound = "";
        public abstract Type GetModifierType();
    }
    
}
