/*
 * Editor-created asset for one service building: sprite, badge sprite, name, build time, money
 * cost and initiative interval bounds.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewServicesBuilding", menuName = "Buildings/Services")]
public class BuildingServicesSO : ScriptableObject
{
    public int id;
    public Sprite sprite;
    public Sprite badge;

    [Header("Specific")]
    public Settings.BuildingServices name;
    [Tooltip("Time needed to build the building")]
    public int buildTime;
    [Tooltip("Money needed to build the building")]
    public int costMoney;

    [Tooltip("Min in Initiative Interval ")]
    public float multiply_min;
    [Tooltip("Max in Initiative Interval ")]
    public float multiply_max;
}
