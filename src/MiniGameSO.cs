/*
 * Defines a ScriptableObject asset, creatable from the editor's asset menu, that holds the fixed
 * data for one mini game, including its display text, build time and unlock conditions.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewMiniGame", menuName = "MiniGame/Game")]
public class MiniGameSO : ScriptableObject {
    public int id;
    public Sprite sprite;
    [Header("Specific")]
    public Settings.MiniGame name;
    [TextArea(4, 6)]
    public string description;
    [Tooltip("Time needed to build the building")]
    public int buildTime;
    [Tooltip("Unlock at level")]
    public int unlockAt;
    [Tooltip("Unlock at building")]
    public Settings.BuildingLandmarks unlockAtBuilding;
    
    public string gameName;

}
