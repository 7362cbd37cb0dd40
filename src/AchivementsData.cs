/*
 * Describes one achievement: its platform id, target count and saved counter key.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AchivementsData", menuName = "PoolParty/Game/AchivementsData")]
public class AchivementsData : ScriptableObject
{
    public string IdName;
    public int amount;
    public string playerPrefName;

}
