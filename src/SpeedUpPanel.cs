/*
 * Shows a panel offering to finish a timer with diamonds or a rewarded video. Show stores the
 * caller's callbacks: GetTime supplies the remaining time, CrystalClicked runs on paying,
 * VideoWatched runs on a finished video, and the placement name picks the ad. While visible,
 * DoUpdate turns the time into a cost through GameCtrl and hides the panel once the time reaches
 * 0. Update polls ad availability every frame to show or hide the video button. Hide sets id to
 * -1, which makes DoUpdate do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Analytics;

/*
 This panel will appear when the player clicks on Speed up for some slot and 
 will be erased by click in Speed up panel or area outside of it.
*/
public class SpeedUpPanel : MonoBehaviour {
	[HideInInspector]public static SpeedUpPanel instance;
	public TMP_Text txt_cost;
	public TMP_Text txt_msg;
	public Button btnWatchVideo;
	private DataCtrl data;
	private int cost;
	private float time;
	private int id;
	private FunctionToCallDelegateFloat GetTime;
	private FunctionToCallDelegateVoid CrystalClicked;
	private FunctionToCallDelegateVoid VideoWatched;
	private string videoplacement;
	
	void Awake(){
		if(instance == null){
			instance = this;
		}
	}

	// Use this for initialization
	void Start () {
		
	}

	void Update () {
		CheckVideoButton();	
	}

	private void CheckVideoButton(){
		if(AppodealCtrl.instance.CanShowRewarded(videoplacement)){
			// we can show the ad
			btnWatchVideo.GetComponent<Button>().interactable = true;	
			btnWatchVideo.gameObject.SetActive(true);	
			txt_msg.text = "Pay with diamonds\nor watch a video?";
		}else{
			// wait for ad
			btnWatchVideo.GetComponent<Button>().interactable = false;	
			btnWatchVideo.gameObject.SetActive(false);
			txt_msg.text = "Pay with diamonds?";	
		}
	}

	#region public 
	public void DoUpdate(){
		if (!gameObject.activeInHierarchy){
			return;
		}
		if (id == -1){
			return;
		}

		CalculateCost();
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

	public void Show(int _id, FunctionToCallDelegateFloat _GetTime, 
	FunctionToCallDelegateVoid _CrystalClicked,
	FunctionToCallDelegateVoid _VideoWatched,
	string _videoplacement){
		GetTime = _GetTime;
		CrystalClicked = _CrystalClicked;
		videoplacement = _videoplacement;
		VideoWatched = _VideoWatched;
		id = _id;
		Init();
		
		// GameCtrl's speedUpPanelVisible is kept in step by Show and Hide.
		GameCtrl.instance.speedUpPanelVisible = true;
		gameObject.SetActive(true);
		CheckVideoButton();
		TimerCtrl.instance.DoUpdate();
		AnalyticsEvent.ScreenVisit("SpeedUp", null);
	}

	public void Hide(){
		id = -1;
		gameObject.SetActive(false);
		GameCtrl.instance.speedUpPanelVisible = false;
	}
	
	#endregion

	#region EventHandler
	public void WatchVideoClicked(){
		// The panel is hidden before the ad starts, so it is closed while the video plays.
		Hide();
		AppodealCtrl.instance.ShowRewardedVideo(videoplacement, VideoWatched);
	}

	public void CrystalsClicked(){
		Hide();
		GameCtrl.instance.RunAnotherFunctionHandlerVoid(CrystalClicked);
	}
	#endregion

	private void CalculateCost(){
	 	time = GameCtrl.instance.RunAnotherFunctionHandlerFloat(GetTime);
		cost = GameCtrl.instance.GetCostForTimers(time);

		// Hiding at 0 does not stop the lines below, so the cost text is still written.
		if (time == 0){
			Hide();
		}

		if (cost == 0){
			txt_cost.text = "FREE";
		} else {
			txt_cost.text =  cost.ToString();
		}
	}
}
