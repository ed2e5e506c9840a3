/*
 * Drives the row of room slots shown for the selected building. Populate reads that building's
 * saved slot statuses from GameCtrl's data along with its slot costs. It pads the status list to
 * one entry per cost and gives each SlotCtrl child a display status. DoUpdate updates every slot,
 * shows the collect-all button while any slot is completed, and finds the shortest remaining time
 * eligible for a video boost; BoostTime adds that time to each occupied slot once the rewarded
 * video ends. Populate must run before the methods that read bottomSlots, since that list is only
 * set there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using TMPro;

// Slots are all the rooms that can be built in a building in the bottom menu.

public class SlotsAreaCtrl : MonoBehaviour {
	private DataCtrl data;
	private List<SlotCtrl> slots = new List<SlotCtrl>();
	/// <summary>
	/// Refers to the list stored in the data for the selected building, so entries added or shifted
	/// here change the saved data as well.
	/// </summary>
	private List<BottomSlotsStatus> bottomSlots;
	private BuildingProductionSO building;
	private int slotsOccupied = 0;
	/// <summary>
	/// Index of the first locked status after Populate, or -1 when none is locked; ShiftBottomSlots
	/// inserts there.
	/// </summary>
	private int firstSlotNotFree = 0;
	/// <summary>
	/// Shortest remaining time above the boost minimum found by the last DoUpdate, or 0 when none
	/// qualifies.
	/// </summary>
	private int watchVideoTime = 0;
	public SlotsAreaResizer slotsAreaResizer;
	public GameObject btnCollectAll;
	public GameObject btnWatchVideo;
	public TMP_Text txtWatchVideo;

	private Coroutine collectCoroutine;
	
	void OnEnable () {
	}

	public void Init(){
		SetData();
	}

	private void SetData(){
		// Child slots are collected again only on first use or when GameCtrl holds a different
		// DataCtrl object.
		if (data == null || data != GameCtrl.instance.data){
			data = GameCtrl.instance.data;
			AssignSlots();
		}
	}
	

	List<Vector2> initialPos;

	private void RecordInitialPositions(){
		initialPos = new List<Vector2> ();
		for (int i = 0; i < slots.Count; i++){
			initialPos.Add(slots[i].gameObject.transform.position);
		}
	}


	private void AssignSlots(){
		slots = new List<SlotCtrl>();
		// Populate pairs slots[i] with bottomSlots[i], so this relies on the child order.
		for (int i = 0; i < gameObject.transform.childCount; i++){
			slots.Add(gameObject.transform.GetChild(i).gameObject.GetComponent<SlotCtrl>());
		}
	}

	#region public
	public void SetSlotsOccupied(){
		slotsOccupied = 0;
		for (int i = 0; i < bottomSlots.Count; i++){
			if (bottomSlots[i].goodName != Settings.Goods.None){
				this.slotsOccupied++;
			}
		}
	}

	public void DoUpdate () {
		int timeLeft = 0;
		int completed = 0;

		watchVideoTime = 0;

		if (!gameObject.activeInHierarchy){
			return;
		}

		for (int i = 0; i < slots.Count; i++){
			slots[i].DoUpdate();
			if (slots[i].IsCompleted()){
				completed ++;
			}

			timeLeft = slots[i].GetTimeLeft();

			// Keeps the smallest time above minSecondsForGoodBoost, with 0 meaning none found yet;
			// with a minimum of 60 and times 30, 200 and 90, 30 is skipped, 200 is taken, then 90
			// replaces it.
			if (timeLeft > GameCtrl.instance.minSecondsForGoodBoost){
				if (watchVideoTime > timeLeft || watchVideoTime == 0){	
					watchVideoTime = timeLeft;
				}
				
			}
		}

		UpdateButtonWatchVideo();

		if (completed > 0){
			btnCollectAll.SetActive(true);
		} else {
			btnCollectAll.SetActive(false);
		}
	}

	public int GetSlotsOccupied() {
		return this.slotsOccupied;
	}

	public int GetPreviousSlotsTotalTime(){
		if (GetSlotsOccupied() > 0){
			// Reads the timeLeft of status slotsOccupied - 1; with 3 occupied it reads index 2,
			// and with none it returns 0.
			return bottomSlots[GetSlotsOccupied() - 1].timeLeft;	
		} else {
			return 0;
		}
	}

	public SlotCtrl GetFirstSlotCtrl(){
		return slots[0];
	}

	public SlotCtrl GetPreviousSlotCtrl(int i){
		// The first slot has no previous one, so 0 gives null.
		if ((i - 1) >= 0){
			return (slots[i - 1]);
		} else {
			return null;
		}
	}

	private SlotCtrl nextAvailableSlotCtrl;

	public SlotCtrl GetNextAvailableSlotCtrl(){
		nextAvailableSlotCtrl = null;
		// Starts past the occupied count and returns the first unlocked slot, or null when every
		// later status is locked.
		for (int i = slotsOccupied; i < bottomSlots.Count; i++){
			if (!bottomSlots[i].IsLocked()){
				nextAvailableSlotCtrl = slots[i];
				break;
			}
		}
		return nextAvailableSlotCtrl; 
	}

	public void ShiftBottomSlots(){
		BottomSlotsStatus slotStatus = new BottomSlotsStatus();
		slotStatus.locked = false;
		// Insert comes before RemoveAt, so the index refers to the list before shifting; with
		// firstSlotNotFree 3, [A,B,C,L1,L2] becomes [A,B,C,N,L1,L2] and then [B,C,N,L1,L2],
		// keeping the count. With -1 the new status goes at the end.
		if (firstSlotNotFree == -1) {
			bottomSlots.Add (slotStatus);
		} else {
			bottomSlots.Insert (firstSlotNotFree, slotStatus);
		}
		bottomSlots.RemoveAt(0);
	}

	public void Hide(){
		gameObject.SetActive(false);
		btnCollectAll.SetActive(false);
		btnWatchVideo.SetActive(false);
	}
	#endregion

	public void Populate(){
		Init();
		gameObject.SetActive(true);
		transform.parent.gameObject.SetActive(true);
		btnCollectAll.SetActive(false);
		btnWatchVideo.SetActive(false);

		firstSlotNotFree = -1;
		slotsOccupied = 0;

		bottomSlots = data.buildingsProduction[GameCtrl.instance.selectedTop].bottomSlots;
		building = ScriptableObjects.instance.buildingsProduction[GameCtrl.instance.selectedTop];

		// Adds statuses for costs the saved list lacks; free slots (cost 0) start unlocked, and
		// the others keep the new status's default lock.
		for (int i = bottomSlots.Count; i < building.slotCost.Length; i++){
			BottomSlotsStatus slotStatus = new BottomSlotsStatus();
			if (building.slotCost[i] == 0){
				slotStatus.locked = false;
			}
			bottomSlots.Add(slotStatus);
		}
		
		for(int i = 0; i < slots.Count; i++){

			// Status codes: 1 for unlocked, 2 for the first locked slot, 3 for any later locked
			// slot or a slot past the building's cost list.
			if(i < building.slotCost.Length){
				if(!bottomSlots[i].IsLocked()){
					slots[i].SetStatus(1);
				}else if(firstSlotNotFree == -1){
					// first not free
					firstSlotNotFree = i;
					slots[i].SetStatus(2);
				}else{
					// status for the rest of the not free
					slots[i].SetStatus(3);
				}
			}else{
				slots[i].SetStatus(3);
			}
		}

		SetSlotsOccupied();

		// Waits for the end of the frame so the resizer reads the layout after these changes.
		StartCoroutine(UpdateSizes());
	}

	private IEnumerator UpdateSizes(){
		yield return new WaitForEndOfFrame();
		slotsAreaResizer.UpdateSizes();
	}

	public void BoostTime(){
		// Adds the boost to every occupied slot index, then DoUpdate recomputes the buttons and
		// the next boost time.
		for (int i = 0; i < bottomSlots.Count; i++){
			if (bottomSlots[i].goodName != Settings.Goods.None){
				TimerCtrl.instance.AddGoodBonusTime(GameCtrl.instance.selectedTop, i, watchVideoTime);
			}
		}

		DoUpdate();
	}

	private void UpdateButtonWatchVideo(){
		// The button shows only while the placement can show a rewarded video; otherwise it stays
		// hidden and not interactable.
		if (watchVideoTime >= GameCtrl.instance.minSecondsForGoodBoost){
			btnWatchVideo.SetActive(true);
			txtWatchVideo.text = "- " + GF.instance.FormatTime(watchVideoTime);
			if(AppodealCtrl.instance.CanShowRewarded("good_boost")){
				// we can show the ad
				btnWatchVideo.GetComponent<Button>().interactable = true;
				btnWatchVideo.SetActive(true);
			}else{
				// wait for ad
				btnWatchVideo.GetComponent<Button>().interactable = false;	
				btnWatchVideo.SetActive(false);
			}
		}else{
			btnWatchVideo.SetActive(false);
		}
	}

	public void WatchVideoClicked(){
		AppodealCtrl.instance.ShowRewardedVideo("good_boost", BoostTime);
	}

	public void CollectAllClicked(){
		int count = 0;
		// For the building at index 0, each completed slot is collected where it is, with delays
		// of 0.05 s, 0.10 s and so on; for the others, slots[0] is collected once per completed
		// slot, with delays of 0, 0.05 s and so on.
		if (GameCtrl.instance.selectedTop == 0){
			for (int i = 0; i < slots.Count; i++){				
				if (slots[i].IsCompleted()){
					count ++;
					StartCoroutine(CollectGood(slots[i], 0.05f * count));
				}
			}
		} else {	
			for (int i = 0; i < slots.Count; i++){
				if (slots[i].IsCompleted()){
					count ++;
				}
			}
		
			for (int i = 0; i < count; i++){
				StartCoroutine(CollectGood(slots[0], 0.05f * i));
			}
		}
	}

	IEnumerator CollectGood(SlotCtrl slot, float delay){
		yield return new WaitForSeconds(delay);
		slot.CollectAllClicked();
	}
}
