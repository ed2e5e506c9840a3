/*
 * Editor-created asset holding the fixed data for one industry building. It stores the sprite,
 * name and branch, and a link to another building by type and id. It also holds timer and tax
 * boost figures with their formula exponents and divisors, the build time, costs in money,
 * crystals and passports, and the bounds of an initiative interval.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewIndustryBuilding", menuName = "Buildings/Industry")]
public class BuildingIndustrySO : ScriptableObject
{
    public int id;
    public Sprite sprite;

    [Header("Specific")]
    public Settings.BuildingIndustry name;
    public Settings.BuildingSupplyTypes branch;
    public Settings.BuildingTypes linkBuilding;
    public int linkId;
    [Tooltip("Reduce timers by * percent")]
    public float timerBoost;
    [Tooltip("Increase tax by * percent")]
    public float taxBoost;
    [Tooltip("Timer to POWER in formula")]
    public float timerMultiplier;
    [Tooltip("Tax to POWER in formula")]
    public float taxMultiplier;
    [Tooltip("Time to divide by in formula")]
    public float timerDivider;
    [Tooltip("Tax to divide by in formula")]
    public float taxDivider;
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
