/*
 * Totals gameplay boosts from building data. Population, tax and timer boosts are sums of DataCtrl
 * values, and a per-production-building time boost array is built from the industry buildings.
 * This is a plain serializable class, so Unity never calls its Start or Update. UpdateBoosters
 * must run before GetProductionTimeBoost, because it builds the array that method reads.
 */
using UnityEngine;

[System.Serializable]
public class BoostersCtrl {

	public float[] timeBoosters;
	public float populationBoost = 0.0f;
	public float timerBoost = 0.0f;
	public float taxBoost = 0.0f;

	public float populationBoostByProduction = 0.0f;
	public float populationBoostByLandmark = 0.0f;
	public float timerBoostByLandmark = 0.0f;
	public float taxBoostByIndustry = 0.0f;
	public float taxBoostByLandmark = 0.0f;

	private DataCtrl data;

	// Use this for initialization
	void Start() {

	}

	// Update is called once per frame
	void Update() {

	}

	void Init() {
		SetData();
	}

	/// <summary>
	/// Re-caches when GameCtrl's data object has been replaced.
	/// </summary>
	void SetData() {
		if (data == null || data != GameCtrl.instance.data) {
			data = GameCtrl.instance.data;
		}
	}

	public void UpdateBoosters() {

		Init();

		// The totals are reset before being rebuilt, so repeated calls don't accumulate.
		populationBoost = 0.0f;
		timerBoost = 0.0f;
		taxBoost = 0.0f;


		populationBoostByProduction = data.GetPopulationBoostByProductionBuildings();
		populationBoostByLandmark = data.GetPopulationBoostByLandmarkBuildings();
		taxBoostByIndustry = data.GetTaxBoostByIndustryBuildings();
		taxBoostByLandmark = data.GetTaxBoostByLandmarkBuildings();
		timerBoostByLandmark = data.GetTimerBoostByLandmarkBuildings();


		populationBoost = populationBoostByProduction + populationBoostByLandmark;

		taxBoost = taxBoostByIndustry + taxBoostByLandmark;

		timerBoost = timerBoostByLandmark;

		SetTimeBoosters();
	}

	/// <summary>
	/// The array is sized by the production building count. Each industry building adds its service
	/// time boost at the index of the production building named by its branch. For example, two
	/// industry buildings of one branch with boosts of 0.1 and 0.05 give 0.15 at that index.
	/// </summary>
	void SetTimeBoosters() {
		timeBoosters = new float[data.buildingsProduction.Length];

		for (int i = 0; i < timeBoosters.Length; i++) {
			timeBoosters[i] = 0;
		}

		for (int i = 0; i < data.buildingsIndustry.Length; i++) {
			string name = data.buildingsIndustry[i].name.ToString();

			BuildingIndustrySO industrySO = data.GetIndustryBuildingSOByName(name);
			string branch = industrySO.branch.ToString();

			int productionBuildingId = data.GetProductionBuildingIdByName(branch);


			float boost = GameCtrl.instance.GetTimeBoostByServices(industrySO, data.buildingsIndustry[i]);

			timeBoosters[productionBuildingId] += boost;
		}
	}

	/// <summary>
	/// Throws if id is outside the array built by the last UpdateBoosters.
	/// </summary>
	public float GetProductionTimeBoost(int id) {
		return timeBoosters[id];
	}
}
