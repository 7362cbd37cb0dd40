using UnityEngine;

/// <summary>
/// Editor-created asset describing a team: byte id, icon, main and highlight colors, material and
/// texture.
/// </summary>
[CreateAssetMenu(fileName = "TeamSetupData", menuName = "PoolParty/Player/TeamSetup_Data")]
public class TeamSetupData : ScriptableObject
{
    public byte teamId;
    public Sprite Icon;
    public Color color;
    public Color HighLightColor;
    public Material mat;
    public Texture texture;
}
