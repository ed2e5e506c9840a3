/*
 * Editor-created asset for one residency building. It stores the sprite, name and branch, and a
 * link to another building by type and id. It also holds the population gain with its formula
 * exponent and divisor, the build time, costs in money, crystals and passports, and initiative
 * interval bounds.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewResidencyBuilding", menuName = "Buildings/Residency")]
public class BuildingResidencySO : ScriptableObject
{
    public int id;
    public Sprite sprite;

    [Header("Specific")]
    public Settings.BuildingResidency name;
    public Settings.BuildingSupplyTypes branch;
    public Settings.BuildingTypes linkBuilding;
    public int linkId;
    [Tooltip("Increase population by")]
    public float population;
    [Tooltip("Population to POWER in formula")]
    public float populationMultiplier;
    [Tooltip("Population to divide by in formula")]
    public float populationDivider;
    [Tooltip("Time needed to build the building")]
    public int buildTime;
    [Tooltip("Money needed to build the building")]
    public int costMoney;
    [Tooltip("Crystals needed to build the building")]
    public int costCrystals;
    [Tooltip("Passports needed to build the building")]
    public int costPassports;

    [Tooltip("Min in Initiative Interval ")]
    public float multiply_min;
    [Tooltip("Max in Initiative Interval ")]
    public float multiply_max;
}
