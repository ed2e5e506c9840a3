/*
 * Editor-created asset for a production building: the goods it makes, slot count with per-slot
 * costs, build data, unlock branch, rewards, sprite and sound.
 */
using UnityEngine;

[CreateAssetMenu(fileName ="NewProductionBuilding", menuName = "Buildings/Production")]
public class BuildingProductionSO : ScriptableObject
{
    public Settings.BuildingSupplyTypes name;
    public GoodSO[] goods;
    public int maxSlots;
    public int[] slotCost;

    public int id;
    public int buildTime;
    public Settings.BuildingSupplyTypes unlockAt;
    public int cost;
    public int populationBoost;
    public int stars;
    public int money;

    public Sprite sprite;
    public AudioClip sound;
}
