/*
 * Shows one mini game entry, either with a play button or, while it is being built, with a
 * countdown slider and a boost button. Populate stores the id and data, then DoUpdate asks
 * TimerCtrl for the time left to choose the view. Plays are counted in PlayerPrefs per id, and
 * from the fourth play on, starting a game also starts a build timer. A boost is paid for with
 * crystals, is free when cost is 0, or goes through SpeedUpPanel for crystals or a video; each
 * path adds the remaining time to TimerCtrl as bonus time.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using static DataEnumCtrl;

public class LandmarkGameItemCtrl : MonoBehaviour {

	public TMP_Text txt_title;
	public TMP_Text txt_description;
	public Button btnPlay;

	public GameObject progress;
	public Slider slider_time;
	public TMP_Text txt_time;
	public TMP_Text txt_timer_cost;

	private int id;
	/// <summary>
	/// Holds 2 until CalculateCost first sets it from the remaining time.
	/// </summary>
	private int cost = 2;

	private MiniGames miniGame;
	private MiniGameSO miniGameSO;
	private bool isBuilding = false;

	private float time;

	void Start() {

	}

	void Update() {

	}

	public void Populate(int _id, MiniGames _miniGame, MiniGameSO _miniGameSO) {
		id = _id;
		miniGame = _miniGame;
		this.miniGameSO = _miniGameSO;

		txt_title.text = GF.instance.AddSpaces(this.miniGameSO.name.ToString());
		txt_description.text = this.miniGameSO.description;

		DoUpdate();
	}

	public void PlayClicked() {

		// The count is read before it is incremented. The first play sees 0, so the fourth play
		// onward (stored count 3 or more) starts a build timer.
		int count = PlayerPrefs.GetInt("mini_game_" + id, 0);
		Debug.Log("count= " + count);

		if (count >= 3) {
			isBuilding = true;
			TimerCtrl.instance.SetTimeForNewMiniGamesBuilding(id, miniGameSO.buildTime);
			TimerCtrl.instance.DoUpdate();
		}
			
		PlayerPrefs.SetInt("mini_game_" + id, count + 1);

		GameCtrl.instance.landmarksCtrl.landmarkWheelCtrl.LoadGame(this.miniGameSO.gameName);
	}

	public void DoUpdate() {

		// An inactive row skips the update and is refreshed on the next DoUpdate while active.
		if (!this.gameObject.activeInHierarchy) {
			return;
		}

		if (miniGame != null) {
			UpdateTimer();
		}
	}

	private void UpdateTimer() {

		if (isBuilding) {
			time = TimerCtrl.instance.GetMiniGamesTimeLeft(id);
			txt_time.text = GF.instance.FormatTime((int)Mathf.Ceil(time));
			// The slider shows elapsed build time. For example, a buildTime of 600 with 150 left
			// gives 450.
			slider_time.value = miniGameSO.buildTime - time;

			if (time == 0) {
				BuildingComplete();
			}

			CalculateCost();
		}

		// The view follows TimerCtrl's time left, not isBuilding. PopulateWhileBuilding sets
		// isBuilding, so the next update refreshes the timer text and cost.
		if (TimerCtrl.instance.GetMiniGamesTimeLeft(id) > 0) {
			PopulateWhileBuilding();
		}
		else {
			isBuilding = false;
			PopulateWhenReady();
		}
	}

	private void CalculateCost() {
		// A cost of 0 is labelled "FREE" and any other cost "BOOST".
		cost = GameCtrl.instance.GetCostForTimers(time);

		if (cost == 0) {
			txt_timer_cost.text = "FREE";
		}
		else {
			txt_timer_cost.text = "BOOST";
		}
	}

	private void BuildingComplete() {
		isBuilding = false;
	}

	public void CrystalClicked() {

		if (GameCtrl.instance.ArePanelsOpen()) {
			return;
		}

		// Crystals are spent only if the balance stays at zero or above; for example, 5 crystals
		// and a cost of 2 leave 3. Otherwise the shop opens.
		if ((GameCtrl.instance.data.crystals - cost) >= 0) {
			GameCtrl.instance.data.UpdateCrystals(-cost);
			AnalyticsCtrl.instance.CustomEventDiamondsSpent("DiamondsSpent", "AddMiniGamesBonusTime", cost);
			// The remaining time is truncated to whole seconds; for example, 12.7 becomes 12.
			TimerCtrl.instance.AddMiniGamesBonusTime(id, (int)time);
			TimerCtrl.instance.DoUpdate();

			isBuilding = false;

			TimerComplete();
		}
		else {
			GameCtrl.instance.shopPanelCtrl.Show();
		}
	}


	public void BoostClicked() {

		if (GameCtrl.instance.ArePanelsOpen()) {
			return;
		}

		if (cost == 0) {
			TimerCtrl.instance.AddMiniGamesBonusTime(id, (int)time);
			TimerCtrl.instance.DoUpdate();

			isBuilding = false;

			TimerComplete();
		}
		else {
			// GetTimeLeft is passed so the panel can read the live remaining time. CrystalClicked
			// and VideoWatched are the panel's payment callbacks.
			SpeedUpPanel.instance.Show(id, GetTimeLeft, CrystalClicked, VideoWatched, "minigame_" + id);
		}
	}

	public void VideoWatched() {
		TimerCtrl.instance.AddMiniGamesBonusTime(id, (int)time);
		TimerCtrl.instance.DoUpdate();

		isBuilding = false;

		TimerComplete();
	}

	public void TimerComplete() {

	}

	/// <summary>
	/// Reads TimerCtrl directly, not the cached time field.
	/// </summary>
	private float GetTimeLeft() {
		return TimerCtrl.instance.GetMiniGamesTimeLeft(id);
	}

	private void PopulateWhileBuilding() {
		isBuilding = true;
		SetSliderMinAndMax();

		progress.SetActive(true);
		btnPlay.gameObject.SetActive(false);
	}

	private void PopulateWhenReady() {
		isBuilding = false;

		progress.SetActive(false);
		btnPlay.gameObject.SetActive(true);
	}

	private void SetSliderMinAndMax() {
		slider_time.minValue = 0;
		slider_time.maxValue = miniGameSO.buildTime;
	}
}
