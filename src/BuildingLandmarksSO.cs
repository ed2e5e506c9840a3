/*
 * Editor-created asset describing one landmark. It stores the sprite, build time, money cost and
 * star reward, plus unlock conditions by level and by another landmark. It also holds required
 * needs and passport counts, population, production-timer and tax boosts, initiative interval
 * bounds, and a sound clip.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "NewLandmarksBuilding", menuName = "Buildings/Landmarks")]

public class BuildingLandmarksSO : ScriptableObject
{
    public int id;
    public Sprite sprite;

    [Header("Specific")]
    public Settings.BuildingLandmarks name;
    [Tooltip("Time needed to build the building")]
    public int buildTime;
    [Tooltip("Money needed to build the building")]
    public int costMoney;
    [Tooltip("Stars reward")]
    public int stars;
    [Tooltip("Unlock at level")]
    public int unlockAt;
    [Tooltip("Unlock at building")]
    public Settings.BuildingLandmarks unlockAtBuilding;
    [Tooltip("Needs required")]
    public Needs[] needs;
    [Tooltip("Passports required")]
    public int[] passports;

    [Space(30)]
    [Tooltip("Population boost")]
    public float populationBoost;
    [Tooltip("Production timers")]
    public float productionTimers;
    [Tooltip("Tax boost")]
    public float taxBoost;

    [Space(30)]
    [Tooltip("Min in Initiative Interval ")]
    public float multiply_min;
    [Tooltip("Max in Initiative Interval ")]
    public float multiply_max;

    [Space(30)]
    public AudioClip sound;
}
