/*
 * Color set for one player, made as an asset from the Unity menu. It covers body, ring, aim, UI,
 * score panel, shield, idol and respawn indicator colors, plus a list of candidate highlight
 * colors.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "PlayerSetupData", menuName = "PoolParty/Player/Player Palette")]
public class PlayerColorPalette : ScriptableObject
{
    public Color mainBodyColor;
    public Color ringColor;
    public Color aimCanvasColor;
    public Color joinscreenBGColor;
    public List<Color> potentialHighlightColors;
    
    public Color highlightColor;
    public Color spawnedBallTint;
    public Color mainUiColor;
    public Color UiHighlight;
    public Color scorePanelBackground;
    
    public Color shield;
    [ColorUsage(true, true)] public Color shieldRim;
    
    [ColorUsage(true, true)] public Color blinkHitColor;
    
    public Color idolFill;
    public Color idolBG;
    public Color respawnIndicatorColor;
}
