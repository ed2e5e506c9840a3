using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Analytics;

/*
 This panel appears when the player asks for another initiative of an industry, residency or
 services building, or opens one whose next initiative is still on its way. Paying crystals or
 watching a video skips the wait and gives the building a new initiative.
*/
public class ChangeInitiativePanel : MonoBehaviour {
	[HideInInspector]public static ChangeInitiativePanel instance;
	public TMP_Text txt_cost;
	public TMP_Text txt_msg;
	public Button btnWatchVideo;
	private DataCtrl data;
	private int cost;
	private float time;
	private int id;
	private string branch;
	private string videoplacement;

	void Awake(){
		if(instance == null){
			instance = this;
		}
	}

	void Update () {
		CheckVideoButton();
	}

	/// <summary>
	/// Runs every frame, so the video button and message follow whether an ad is ready while the
	/// panel is open.
	/// </summary>
	private void CheckVideoButton(){
		if(AppodealCtrl.instance.CanShowRewarded(videoplacement)){
			btnWatchVideo.interactable = true;
			btnWatchVideo.gameObject.SetActive(true);
			txt_msg.text = "New initiative?\nPay with diamonds\nor watch a video.";
		}else{
			btnWatchVideo.interactable = false;
			btnWatchVideo.gameObject.SetActive(false);
			txt_msg.text = "New initiative?\nPay with diamonds.";
		}
	}

	#region public
	/// <summary>
	/// Called on every timer tick; the price falls as the wait for the next initiative runs down.
	/// </summary>
	public void DoUpdate(){
		if (!gameObject.activeInHierarchy){
			return;
		}

		CalculateCost();
	}

	/// <summary>
	/// _id is the building's index within its branch: "industry", "residency" or "services".
	/// </summary>
	public void Show(int _id, string _branch, string _videoplacement){
		id = _id;
		branch = _branch;
		videoplacement = _videoplacement;
		Init();

		GameCtrl.instance.changeInitiativePanelVisible = true;
		gameObject.SetActive(true);
		CalculateCost();
		CheckVideoButton();
		AnalyticsEvent.ScreenVisit("ChangeInitiative", null);
	}

	/// <summary>
	/// The building stays selected, so a video that ends after the panel closes still changes its
	/// initiative.
	/// </summary>
	public void Hide(){
		gameObject.SetActive(false);
		GameCtrl.instance.changeInitiativePanelVisible = false;
	}
	#endregion

	#region EventHandler
	public void WatchVideoClicked(){
		Hide();
		AppodealCtrl.instance.ShowRewardedVideo(videoplacement, ChangeInitiative);
	}

	/// <summary>
	/// Having exactly the cost is enough; short of crystals, the shop opens instead.
	/// </summary>
	public void CrystalsClicked(){
		Hide();
		if (data.crystals - cost >= 0){
			data.UpdateCrystals(-cost);
			AnalyticsCtrl.instance.CustomEventDiamondsSpent("DiamondsSpent", "ChangeInitiative", cost);
			ChangeInitiative();
		}else{
			GameCtrl.instance.shopPanelCtrl.Show();
		}
	}
	#endregion

	#region private
	private void SetData(){
		if (data == null || data != GameCtrl.instance.data){
			data = GameCtrl.instance.data;
		}
	}

	private void Init(){
		SetData();
	}

	/// <summary>
	/// While the next initiative is on its way the price is that of the time left; otherwise it is
	/// that of the whole wait for a new initiative.
	/// </summary>
	private void CalculateCost(){
		time = GetNeedsTimeLeft();
		if (time <= 0){
			time = GameCtrl.instance.timeForNewInitiative;
		}
		cost = GameCtrl.instance.GetCostForTimers(time);

		if (cost == 0){
			txt_cost.text = "FREE";
		} else {
			txt_cost.text = cost.ToString();
		}
	}

	/// <summary>
	/// Ends any wait, gives the building a new riddle and lets it draw a new initiative, which its
	/// title then shows on the building. The building is the child of its panel's buildingsGO at
	/// its index, as the panels number them.
	/// </summary>
	private void ChangeInitiative(){
		if (branch == "industry"){
			TimerCtrl.instance.AddIndustryNeedsBonusTime(id, TimerCtrl.instance.GetIndustryNeedsTimeLeft(id));
			TimerCtrl.instance.UpdateIndustryNeedsTime(id);

			IndustryBuildingCtrl building = GameCtrl.instance.industryBuildingsPanel.buildingsGO.transform.GetChild(id).GetComponent<IndustryBuildingCtrl>();
			building.ResetRiddle();
			building.GetRiddle();
			building.ReloadInitiative();
			GameCtrl.instance.industryBuildingsTitle.transform.position = building.transform.position;
			GameCtrl.instance.industryBuildingsTitle.transform.SetParent(building.transform);
		}
		else if (branch == "residency"){
			TimerCtrl.instance.AddResidencyNeedsBonusTime(id, TimerCtrl.instance.GetResidencyNeedsTimeLeft(id));
			TimerCtrl.instance.UpdateResidencyNeedsTime(id);

			ResidencyBuildingCtrl building = GameCtrl.instance.residencyBuildingsPanel.buildingsGO.transform.GetChild(id).GetComponent<ResidencyBuildingCtrl>();
			building.ResetRiddle();
			building.GetRiddle();
			building.ReloadInitiative();
			GameCtrl.instance.residencyBuildingsTitle.transform.position = building.transform.position;
			GameCtrl.instance.residencyBuildingsTitle.transform.SetParent(building.transform);
		}
		else if (branch == "services"){
			TimerCtrl.instance.AddServicesNeedsBonusTime(id, TimerCtrl.instance.GetServicesNeedsTimeLeft(id));
			TimerCtrl.instance.UpdateServicesNeedsTime(id);

			ServicesBuildingCtrl building = GameCtrl.instance.servicesBuildingsPanel.buildingsGO.transform.GetChild(id).GetComponent<ServicesBuildingCtrl>();
			building.ResetRiddle();
			building.GetRiddle();
			building.ReloadInitiative();
			GameCtrl.instance.servicesBuildingsTitle.transform.position = building.transform.position;
			GameCtrl.instance.servicesBuildingsTitle.transform.SetParent(building.transform);
		}

		TimerCtrl.instance.DoUpdate();
	}

	private int GetNeedsTimeLeft(){
		if (branch == "industry"){
			return TimerCtrl.instance.GetIndustryNeedsTimeLeft(id);
		}
		if (branch == "residency"){
			return TimerCtrl.instance.GetResidencyNeedsTimeLeft(id);
		}
		if (branch == "services"){
			return TimerCtrl.instance.GetServicesNeedsTimeLeft(id);
		}
		return 0;
	}
	#endregion
}
