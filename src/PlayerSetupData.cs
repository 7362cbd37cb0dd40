using MoreMountains.CorgiEngine;
using UnityEngine;

/// <summary>
/// Asset made from the editor Create menu that bundles one player's setup: id, skin index, icons,
/// texture, aim-assist flag, team, life sprite, color palette and highlight textures for the team
/// and body parts.
/// </summary>
[CreateAssetMenu(fileName = "PlayerSetupData", menuName = "PoolParty/Player/PlayerSetup_Data")]
public class PlayerSetupData : ScriptableObject
{
    public string playerId;
    public int skinIndex;
    public Sprite Icon;
    public Sprite IconBg;
    public Texture texture;
    public bool aimAssist;
    public TeamSetupData teamSetupData;
    public Sprite LifeSprite;
    public PlayerColorPalette colorPalette;
    public Texture2D highlights;
    public Texture2D teamHighlights;
    public Texture2D bodyHighlights;
    public Texture2D armsHighlights;
    public Texture2D legsHighlights;
}
