/*
 * Asset describing one quest: its type and amount, the good or passport for delivery quests, and a
 * building type plus one building enum per type, of which QuestItem reads the field matching
 * buildingType.
 */
using UnityEngine;
using static Settings;

[CreateAssetMenu(fileName = "NewQuest", menuName = "Quests")]
public class QuestSO : ScriptableObject
{
    public int id;

    public QuestType type;
    [Space(40)]

    public Goods good;

    [Space(20)]
    public Passports passport;

    [Space(20)]
    public int amount;

    public QuestCategory category = QuestCategory.None;

    [Space(20)]
    public BuildingTypes buildingType = BuildingTypes.None;
    public BuildingSupplyTypes buildingProduction = BuildingSupplyTypes.None;
    public BuildingResidency buildingResidency = BuildingResidency.None;
    public BuildingIndustry buildingIndustry = BuildingIndustry.None;
    public BuildingServices buildingServices = BuildingServices.None;
    public BuildingLandmarks buildingLandmarks = BuildingLandmarks.None;
}
