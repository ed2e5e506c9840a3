/*
 * Holds a flat record of integer counters, one per tracked total, all starting at zero. The class
 * has no methods or checks, so any code that updates or reads it works on the public fields
 * directly, and the Serializable attribute lets field-based serializers write and restore the
 * whole record as one object.
 */
using System;

/// <summary>
/// Field-based serializers persist public fields like these; with serializers that match fields by
/// name, renaming one can stop stored values from loading into it.
/// </summary>
[Serializable]
public class AchievementElement
{
    /// <summary>
    /// The explicit zero matches the default value of an int, so a new instance starts with every
    /// counter at zero either way.
    /// </summary>
    public int residencyBuildingsBuilt = 0;
    public int industryBuildingsBuilt = 0;
    public int residencyBuildingsUpgradedToLevel5 = 0;
    public int residencyBuildingsUpgradedToLevel10 = 0;
    public int residencyBuildingsUpgradedToLevel15 = 0;
    public int residencyBuildingsUpgradedToLevel20 = 0;
    public int industryBuildingsUpgradedToLevel5 = 0;
    public int industryBuildingsUpgradedToLevel10 = 0;
    public int industryBuildingsUpgradedToLevel15 = 0;
    public int industryBuildingsUpgradedToLevel20 = 0;
    public int servicesBuildingsBuilt = 0;
    /// <summary>
    /// Services upgrades are tracked separately for buildings 1, 2 and 3 at each of levels 5, 10,
    /// 15 and 20, twelve fields in all, while residency and industry use one group each.
    /// </summary>
    public int servicesBuilding1UpgradedToLevel5 = 0;
    public int servicesBuilding1UpgradedToLevel10 = 0;
    public int servicesBuilding1UpgradedToLevel15 = 0;
    public int servicesBuilding1UpgradedToLevel20 = 0;
    public int servicesBuilding2UpgradedToLevel5 = 0;
    public int servicesBuilding2UpgradedToLevel10 = 0;
    public int servicesBuilding2UpgradedToLevel15 = 0;
    public int servicesBuilding2UpgradedToLevel20 = 0;
    public int servicesBuilding3UpgradedToLevel5 = 0;
    public int servicesBuilding3UpgradedToLevel10 = 0;
    public int servicesBuilding3UpgradedToLevel15 = 0;
    public int servicesBuilding3UpgradedToLevel20 = 0;
    /// <summary>
    /// Counters are plain int, so in an unchecked context adding past 2,147,483,647 wraps to a
    /// negative number.
    /// </summary>
    public int moneyCollected = 0;
    public int goodsCollected = 0;
    public int airportBuilt = 0;
    public int airportResidencyBuildingsBuilt = 0;
    public int airportResidencyBuildingsUpgradedToLevel5 = 0;
    public int airportResidencyBuildingsUpgradedToLevel10 = 0;
    public int airportResidencyBuildingsUpgradedToLevel15 = 0;
    public int airportResidencyBuildingsUpgradedToLevel20 = 0;
    public int airportIndustryBuildingsBuilt = 0;
    public int airportIndustryBuildingsUpgradedToLevel5 = 0;
    public int airportIndustryBuildingsUpgradedToLevel10 = 0;
    public int airportIndustryBuildingsUpgradedToLevel15 = 0;
    public int airportIndustryBuildingsUpgradedToLevel20 = 0;
    public int businessCenterBuilt = 0;
    public int businessCenterUpgradedToLevel5 = 0;
    public int stadiumBuilt = 0;
    public int stadiumUpgradedToLevel6 = 0;
    public int briefcasesCollected = 0;
    public int documentsCollected = 0;
    public int laptopsCollected = 0;
    public int taxiCollected = 0;
    public int capsCollected = 0;
    public int hotdogsCollected = 0;
    public int populationReached = 0;
    public int moneySpent = 0;
    /// <summary>
    /// Twelve fields in three groups of four, named by two indices, with nothing tying them to any
    /// other field here.
    /// </summary>
    public int buildingsBranch_1_1_Built = 0;
    public int buildingsBranch_1_2_Built = 0;
    public int buildingsBranch_1_3_Built = 0;
    public int buildingsBranch_1_4_Built = 0;
    public int buildingsBranch_2_1_Built = 0;
    public int buildingsBranch_2_2_Built = 0;
    public int buildingsBranch_2_3_Built = 0;
    public int buildingsBranch_2_4_Built = 0;
    public int buildingsBranch_3_1_Built = 0;
    public int buildingsBranch_3_2_Built = 0;
    public int buildingsBranch_3_3_Built = 0;
    public int buildingsBranch_3_4_Built = 0;
}
