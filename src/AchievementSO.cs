/*
 * Defines one achievement as an editor-created asset holding its text, target count, reward and
 * Game Center id.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewAchievement", menuName = "Achievements")]
public class AchievementSO : ScriptableObject
{
    public string name;
    public string description;
    public int target;
    public int reward;
    public string GameCenterId;  
}
