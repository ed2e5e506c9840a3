/*
 * Exposes the game's building, minigame and achievement asset arrays through a static instance.
 * The first object to wake becomes the instance, and later ones are left as they are.
 */
using UnityEngine;

public class ScriptableObjects : MonoBehaviour {

    public static ScriptableObjects instance;

    public BuildingProductionSO[] buildingsProduction;
    public BuildingIndustrySO[] buildingsIndustry;
    public BuildingResidencySO[] buildingsResidency;
    public BuildingServicesSO[] buildingsServices;
    public BuildingLandmarksSO[] buildingsLandmarks;
    public MiniGameSO[] miniGames;
    public AchievementSO[] achievements;

	void Awake () {
        if (instance == null)
        {
            instance = this;
        }

    }

	void Start () {

    }

    void Update () {
		
	}
}
