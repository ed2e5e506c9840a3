/*
 * Button handlers that change the current game data directly: adding to the global time bonus,
 * raising, unlocking and revealing buildings, filling storage, saving, and logging the progress
 * string. SetData runs in Start and in every Update, so data follows whichever DataCtrl GameCtrl
 * currently holds. After changing building levels, each method refreshes timers, boosters and
 * achievements, and the residency one also recomputes population.
 */
using System.Globalization;
using UnityEngine;
using TMPro;

public class TimeBonusButtons : MonoBehaviour {
	public TMP_Text timeGlobalBonus;
	private DataCtrl data;

	// Use this for initialization
	void Start () {
		SetData();
	}
	
	// Update is called once per frame
	void Update () {
		SetData();
	}

	#region public
	/// <summary>
	/// The shown text comes from data after the update, not from seconds.
	/// </summary>
	public void ButtonPressed(int seconds){
		data.UpdateTimeGlobalBonus(seconds);
		timeGlobalBonus.text = GF.instance.FormatTime(data.timeGlobalBonus);
	}
	#endregion

	#region private
	private void SetData(){
		if (data == null || data != GameCtrl.instance.data){
			data = GameCtrl.instance.data;
		}
	}

	/// <summary>
	/// Builds a level from the value rounded up, written as "n.n"; for example 2.3 becomes 3 and
	/// then 3.3. When the parse gives 0, such as for a value of 0, the level is 1.
	/// </summary>
	private float GetLevelBeforeUpgrade(float value){
		float newLevel = 0;
		int intValue = Mathf.CeilToInt(value);
		float.TryParse(intValue + "." + intValue, NumberStyles.Float, CultureInfo.InvariantCulture, out newLevel);
		if (newLevel == 0){
			newLevel = 1;
		}
		return newLevel;
	}


	/// <summary>
	/// Maps the type string to a level: a fixed 0, 1 or 20, or for "increase" the result of
	/// GetLevelBeforeUpgrade; any other string gives 0.
	/// </summary>
	private float GetNewLevel(string type, float value){
		float final = 0;
		if (type == "0"){
			final = 0;
		} else if (type == "1"){
			final = 1;
		} else if (type == "20"){
			final = 20;
		} else if (type == "increase"){
			final = GetLevelBeforeUpgrade(value);
		}
		return final;
	}

	public void LevelMaxProduction(){
		for (int i = 0; i < data.buildingsProduction.Length; i++){
			// Production buildings are set to level 1 rather than raised.
			data.buildingsProduction[i].level = 1.0f;
			data.buildingsProduction[i].locked = false;
			data.buildingsProduction[i].revealed = true;
		}
		TimerCtrl.instance.DoUpdate();
		GameCtrl.instance.UpdateBoosters();
		GameCtrl.instance.UpdateAchievements();
	}

	public void LevelMaxResidency(){
		for (int i = 0; i < data.buildingsResidency.Length; i++){
			// A level of 4.1 becomes 5.5, and calling again gives 6.6.
			data.buildingsResidency[i].level = GetNewLevel("increase", data.buildingsResidency[i].level);
			data.buildingsResidency[i].locked = false;
			data.buildingsResidency[i].revealed = true;
		}
		TimerCtrl.instance.DoUpdate();
		GameCtrl.instance.UpdateBoosters();
		GameCtrl.instance.UpdateAchievements();
		GameCtrl.instance.SetPopulation();
	}

	public void LevelMaxIndustry(){
		for (int i = 0; i < data.buildingsIndustry.Length; i++){
			data.buildingsIndustry[i].level = GetNewLevel("increase", data.buildingsIndustry[i].level);
			data.buildingsIndustry[i].locked = false;
			data.buildingsIndustry[i].revealed = true;
		}
		TimerCtrl.instance.DoUpdate();
		GameCtrl.instance.UpdateBoosters();
		GameCtrl.instance.UpdateAchievements();
	}

	public void LevelMaxServices(){
		for (int i = 0; i < data.buildingsServices.Length; i++){
			data.buildingsServices[i].level = GetNewLevel("increase", data.buildingsServices[i].level);
			data.buildingsServices[i].locked = false;
			data.buildingsServices[i].revealed = true;
		}
		GameCtrl.instance.UpdateBoosters();
		GameCtrl.instance.UpdateAchievements();
		TimerCtrl.instance.DoUpdate();
	}

	public void LevelMaxLandmarks(){
		// Landmarks 0 to 4 get fixed levels of 1, 1, 7, 5 and 6, so the array needs at least five
		// entries.
		data.buildingsLandmarks[0].level = 1.0f;
		data.buildingsLandmarks[0].locked = false;
		data.buildingsLandmarks[0].revealed = true;

		data.buildingsLandmarks[1].level = 1.0f;
		data.buildingsLandmarks[1].locked = false;
		data.buildingsLandmarks[1].revealed = true;

		data.buildingsLandmarks[2].level = 7.0f;
		data.buildingsLandmarks[2].locked = false;
		data.buildingsLandmarks[2].revealed = true;

		data.buildingsLandmarks[3].level = 5.0f;
		data.buildingsLandmarks[3].locked = false;
		data.buildingsLandmarks[3].revealed = true;
		
		data.buildingsLandmarks[4].level = 6.0f;
		data.buildingsLandmarks[4].locked = false;
		data.buildingsLandmarks[4].revealed = true;
		TimerCtrl.instance.DoUpdate();
		GameCtrl.instance.UpdateBoosters();
		GameCtrl.instance.UpdateAchievements();
	}

	public void FillGoods(){
		// Every storage entry is set to 500, whatever the capacity.
		for (int i = 0; i < GameCtrl.instance.data.storage.Length; i++){
			GameCtrl.instance.data.storage[i].count = 500;
		}
	}

	public void SaveOnServer(){
		// Session data is saved before the server upload.
		GameCtrl.instance.sessionCtrl.SaveData();
		GameCtrl.instance.serverCtrl.SaveOnServer("normal");
	}

	public void GetProgressString(){
		Debug.Log(GameCtrl.instance.progressString);
	}
	#endregion

	
}
