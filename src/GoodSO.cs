using UnityEngine;

/// <summary>
/// One asset per good; need1/value1 and need2/value2 pair an ingredient with the amount required,
/// and Settings.Goods.None means no ingredient.
/// </summary>
[CreateAssetMenu(fileName = "Good", menuName = "Good_")]
public class GoodSO : ScriptableObject
{
    public Settings.Goods name;
    public string description;
    public Settings.BuildingSupplyTypes building;
    
    public int id;
    public int time;
    public int starsReward;
    public int money;
    public int unlockAt;
    public Sprite sprite;


    public Settings.Goods need1;
    public int value1;

    public Settings.Goods need2;
    public int value2;
}

/// <summary>
/// Serializable so a named group of goods can be edited in the Inspector.
/// </summary>
[System.Serializable]
public class Goodss
{
    public string name;
    public GoodSO[] goods;
}
