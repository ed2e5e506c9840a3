/*
 * Drives one production slot in a row managed by the parent SlotsAreaCtrl. SetStatus rebuilds the
 * slot as usable, buyable or hidden. A good dragged onto a usable slot is paid for from storage
 * and given a production timer, which TimerCtrl holds per selectedTop and slot index. DoUpdate
 * then refreshes the remaining time and a crystal cost, and clicks collect the good, skip the wait
 * or buy the slot. When selectedTop is 0 each slot works on its own; otherwise goods queue into
 * the next free slot, timers can include the earlier slots' time, and collecting always takes the
 * first slot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SlotCtrl : MonoBehaviour
{
	/// <summary>
	/// Parent area, found in InitFirst and used to reach the neighbouring slots.
	/// </summary>
	SlotsAreaCtrl slotsAreaCtrl;

	// elements
	public GameObject slot_img;
	public GameObject slot_bg;
	public GameObject empty_top;
	public TMP_Text txtRemainingTime;
	public GameObject empty_bottom;
	public GameObject empty_bottom_ready;
	public TMP_Text txtCost;
	public TMP_Text txtFree;
	public GameObject crystal;

	public Sprite slot_dragHere;
	public Sprite slot_locked;
	public Sprite slot_empty;
	public Sprite slot_collectable;

	GoodSO goodSO;
	GameObject touchedGO;

	/// <summary>
	/// Seconds left for this slot's good, read from TimerCtrl; neighbouring slots read it directly
	/// in restricted mode.
	/// </summary>
	float time;
	float timeForNewGood;
	int goodBonusTime;
	/// <summary>
	/// Result of GameCtrl.GetCostForTimers: -1 marks a finished good, 0 a free skip, and a positive
	/// value the crystals needed to finish now.
	/// </summary>
	int cost;
	bool occupied;
	bool hasCompleted;
	Collider2D[] slotColliders;
	DataCtrl data;
	int slotID;
	BuildingProductionSO building;
	List<BottomSlotsStatus> bottomSlots;
	/// <summary>
	/// 1 for a usable slot, 2 for a locked slot that can be bought, 3 for a hidden slot, as set by
	/// SetStatus.
	/// </summary>
	int buttonStatus;

	// slots operations
	int nextAvailableSlot;
	SlotCtrl nextAvailableSlotCtrl;
	Coroutine restrictedCoroutine;
	/// <summary>
	/// Keeps PopulateRestrictedCoroutine rescheduling itself every 0.05 s while the dragged good
	/// stays in the trigger.
	/// </summary>
	bool coroutineActive;
	Needs allNeeds;
	Coroutine triggersEnabledCoroutine;
	/// <summary>
	/// False from SetStatus until 0.1 s after a status 1 rebuild, so OnTriggerEnter2D ignores
	/// contacts during that window.
	/// </summary>
	public bool triggersEnabled;

	void Awake()
	{

	}

	void Start()
	{

	}

	/// <summary>
	/// Runs on every SetStatus. The slot index is the sibling position under the parent, and Init
	/// resets the slot to empty before any status-specific filling.
	/// </summary>
	void InitFirst()
	{
		slotsAreaCtrl = transform.parent.gameObject.GetComponent<SlotsAreaCtrl>();
		slotID = gameObject.transform.GetSiblingIndex();
		slotColliders = GetComponents<Collider2D>();
		Init();
	}

	/// <summary>
	/// Re-reads GameCtrl's data each time, so the slot follows a replaced DataCtrl object.
	/// </summary>
	void SetData()
	{
		if (data == null || data != GameCtrl.instance.data)
		{
			data = GameCtrl.instance.data;
		}
	}

	void OnEnable()
	{

	}

	void Update()
	{
		SetData();

		if (slot_bg.GetComponent<Image>().sprite != slot_collectable)
		{

		}
	}

	/// <summary>
	/// Called from SetStatus and PopulateWithGood as well as from outside; it only refreshes an
	/// active, occupied slot whose good is still in production.
	/// </summary>
	public void DoUpdate()
	{
		if (gameObject.activeInHierarchy == false)
		{
			return;
		}

		if (occupied && hasCompleted == false && buttonStatus == 1)
		{
			ShowHideCrystalButtons();
			UpdateTimer();
		}
	}

	GoodSO GetGoodSO()
	{
		return goodSO;
	}

	int GetSlotID()
	{
		return slotID;
	}

	/// <summary>
	/// In free mode and for slot 0 the speed-up controls are always shown, and the ready marker
	/// appears once time is 0. A later slot in restricted mode shows them only once the previous
	/// slot's time is 0, and disables its second collider otherwise.
	/// </summary>
	void ShowHideCrystalButtons()
	{
		if (GameCtrl.instance.selectedTop == 0)
		{
			empty_top.SetActive(true);
			empty_bottom.SetActive(true);
			if (time == 0)
			{
				empty_bottom_ready.SetActive(true);
			}
			else
			{
				empty_bottom_ready.SetActive(false);
			}
			slotColliders[1].enabled = true;
		}
		else
		{
			if (slotID == 0)
			{
				empty_top.SetActive(true);
				empty_bottom.SetActive(true);
				if (time == 0)
				{
					empty_bottom_ready.SetActive(true);
				}
				else
				{
					empty_bottom_ready.SetActive(false);
				}
				slotColliders[1].enabled = true;
			}
			else
			{
				if (slotsAreaCtrl.GetPreviousSlotCtrl(slotID).time == 0)
				{
					empty_top.SetActive(true);
					empty_bottom.SetActive(true);
					empty_bottom_ready.SetActive(true);
					slotColliders[1].enabled = true;
				}
				else
				{
					empty_top.SetActive(false);
					empty_bottom.SetActive(false);
					empty_bottom_ready.SetActive(false);
					slotColliders[1].enabled = false;
				}
			}
		}
	}

	System.Collections.IEnumerator EnableTriggerCoroutine()
	{
		yield return new WaitForSeconds(0.1f);
		triggersEnabled = true;
	}

	/// <summary>
	/// Free mode drops the good straight into this slot, and restricted mode hands it to the next
	/// free slot. TimerCtrl's occupied state is refreshed afterwards in either case.
	/// </summary>
	void OnTriggerEnter2D(Collider2D collision)
	{
		if (triggersEnabled == false)
		{
			return;
		}
		if (GameCtrl.instance.selectedTop == 0)
		{
			TriggerFree(collision);
		}
		else
		{
			TriggerRestricted(collision);
		}

		TimerCtrl.instance.DoUpdateSlotOccupied(GameCtrl.instance.selectedTop, slotID);
	}

	/// <summary>
	/// Leaving the trigger ends the restricted retry loop.
	/// </summary>
	void OnTriggerExit2D(Collider2D collision)
	{
		if (restrictedCoroutine != null)
		{
			coroutineActive = false;
			StopCoroutine(restrictedCoroutine);
		}
		
	}

	/// <summary>
	/// During the tutorial, only the dragResource step on slot 0 is accepted, and it advances the
	/// tutorial. Otherwise a good is placed only in an empty usable slot. If its needs are
	/// affordable, the timer starts, the slot is filled and the resources are deducted; if not, the
	/// dragged good is released and the missing-needs panel opens.
	/// </summary>
	void TriggerFree(Collider2D collision)
	{
		if (GameCtrl.instance.tutorialCtrl.EndOfTutorial() == false)
		{
			if (GameCtrl.instance.tutorialCtrl.tutorial.helper == "dragResource")
			{
				if (slotID == 0)
				{
					GameCtrl.instance.tutorialCtrl.BGClicked();
				}
				else
				{
					return;
				}
			}
			else
			{
				return;
			}

		}

		if (occupied == false && buttonStatus == 1)
		{
			touchedGO = collision.gameObject;
			AssignSO(touchedGO.GetComponent<GoodCtrl>().goodSO);
			if (CanAfford())
			{
				// The timer must be set before PopulateWithGood, which reads the time left from
				// TimerCtrl.
				UpdateGlobalTimer();
				PopulateWithGood();
				UpdateStorage();
				slotsAreaCtrl.SetSlotsOccupied();
			}
			else
			{
				touchedGO.GetComponent<GoodCtrl>().OnMouseUp();

				NotEnoughResourcesPanel.instance.SetBuildingsObject("productionTopBar");
				NotEnoughResourcesPanel.instance.Populate(GetNeeds());
			}
		}
	}

	void TriggerRestricted(Collider2D collision)
	{
		restrictedCoroutine = StartCoroutine(PopulateRestrictedCoroutine(collision));
		coroutineActive = true;
	}

	/// <summary>
	/// The drop is accepted only if this slot is at or past the next free index, and it then fills
	/// that next free slot, not this one. While the good stays over the slot, each 0.05 s repeat
	/// fills the following free slot until this slot itself is occupied, resources run out or the
	/// good leaves. Example: with 2 slots occupied, holding a good over slot 3 fills slot 2 and
	/// then slot 3, while a drop on slot 1 is ignored.
	/// </summary>
	System.Collections.IEnumerator PopulateRestrictedCoroutine(Collider2D collision)
	{
		slotsAreaCtrl.SetSlotsOccupied();
		nextAvailableSlot = slotsAreaCtrl.GetSlotsOccupied();
		nextAvailableSlotCtrl = slotsAreaCtrl.GetNextAvailableSlotCtrl();

		if (occupied == false && buttonStatus == 1 && nextAvailableSlot <= slotID)
		{
			touchedGO = collision.gameObject;
			// This slot takes the good too, so that GetNeeds can list its costs if the next slot
			// cannot afford it.
			AssignSO(touchedGO.GetComponent<GoodCtrl>().goodSO);

			nextAvailableSlotCtrl.AssignSO(touchedGO.GetComponent<GoodCtrl>().goodSO);
			if (nextAvailableSlotCtrl.CanAfford())
			{
				nextAvailableSlotCtrl.UpdateGlobalTimerRestricted();
				nextAvailableSlotCtrl.PopulateWithGood();
				nextAvailableSlotCtrl.UpdateStorage();
				slotsAreaCtrl.SetSlotsOccupied();
			}
			else
			{
				touchedGO.GetComponent<GoodCtrl>().OnMouseUp();
				coroutineActive = false;

				NotEnoughResourcesPanel.instance.SetBuildingsObject("productionTopBar");
				NotEnoughResourcesPanel.instance.Populate(GetNeeds());
			}
		}
		else
		{
			coroutineActive = false;
		}

		yield return new WaitForSeconds(0.05f);
		if (coroutineActive)
		{
			restrictedCoroutine = StartCoroutine(PopulateRestrictedCoroutine(collision));
		}
	}

	/// <summary>
	/// Deducts value1 of need1 and, when need2 is set, value2 of need2. need2 is only looked at
	/// when need1 is set, so a good with no need1 costs nothing.
	/// </summary>
	public void UpdateStorage()
	{
		if (goodSO.need1 == Settings.Goods.None)
		{
			return;
		}

		if (goodSO.need2 == Settings.Goods.None)
		{
			var need1Id = data.GetGoodIdByName(goodSO.need1.ToString());
			data.UpdateStorage(need1Id, -goodSO.value1);
		}
		else
		{
			var need1Id = data.GetGoodIdByName(goodSO.need1.ToString());
			var need2Id = data.GetGoodIdByName(goodSO.need2.ToString());
			data.UpdateStorage(need1Id, -goodSO.value1);
			data.UpdateStorage(need2Id, -goodSO.value2);
		}
	}

	/// <summary>
	/// Lists the good's set needs for the not-enough-resources panel.
	/// </summary>
	Needs GetNeeds()
	{
		allNeeds = new Needs();

		if (goodSO.need1 != Settings.Goods.None)
		{
			allNeeds.AddNeed(goodSO.need1, goodSO.value1, 0, 0);
		}

		if (goodSO.need2 != Settings.Goods.None)
		{
			allNeeds.AddNeed(goodSO.need2, goodSO.value2, 0, 0);
		}

		return allNeeds;
	}

	/// <summary>
	/// Uses the same need1 and need2 rules as UpdateStorage. For example, a need1 of 3 with 2 in
	/// storage returns false.
	/// </summary>
	public bool CanAfford()
	{
		if (goodSO.need1 == Settings.Goods.None)
		{
			return true;
		}

		if (goodSO.need2 == Settings.Goods.None)
		{
			var need1Id = data.GetGoodIdByName(goodSO.need1.ToString());
			return data.GetGoodCount(need1Id) >= goodSO.value1;
		}
		else
		{
			var need1Id = data.GetGoodIdByName(goodSO.need1.ToString());
			var need2Id = data.GetGoodIdByName(goodSO.need2.ToString());
			return data.GetGoodCount(need1Id) >= goodSO.value1 && data.GetGoodCount(need2Id) >= goodSO.value2;
		}
	}

	/// <summary>
	/// Adds one unit of the good. If storage can't hold it, the storage prompts and the capacity
	/// tutorial start and the area's coroutines stop, and the slot stays ready. On success, stars
	/// and goods-collected rise, the TimerCtrl entry is reset and the whole area repopulates.
	/// </summary>
	void CollectGood()
	{

		var count = 1;

		if (data.IsCapacityEnough(goodSO.id, count) == false)
		{
			GameCtrl.instance.ShowIncreaseStorageAnimation();
			GameCtrl.instance.tutorialCtrl.InitTutorials("increaseCapacityTutorial");
			GameCtrl.instance.topIconsCtrl.AnimateStorage();

			slotsAreaCtrl.StopAllCoroutines();
			return;
		}

		data.UpdateStars(goodSO.starsReward);
		data.UpdateStorage(goodSO.id, count);
		data.SetGoodsCollected(count);
		GameCtrl.instance.ShowGoodCollectedAnimation(goodSO.id, slot_img.transform.position);
		GameCtrl.instance.ShowStarsCollectedAnimation(slot_img.transform.position);

		TimerCtrl.instance.ResetGood(GameCtrl.instance.selectedTop, slotID);
		slotsAreaCtrl.Populate();

		if (GameCtrl.instance.tutorialCtrl.tutorial.helper == "collectResource")
		{
			GameCtrl.instance.tutorialCtrl.BGClicked();
		}
	}

	/// <summary>
	/// In restricted mode the good collected is the first slot's, whichever slot was clicked, and
	/// its id is looked up by the good's name. ShiftBottomSlots runs after the first slot's timer
	/// is reset and before Populate redraws the area.
	/// </summary>
	void CollectGoodWhenRestricted()
	{
		var firstSlotCtrl = slotsAreaCtrl.GetFirstSlotCtrl();
		var goodId = data.GetGoodIdByName(firstSlotCtrl.GetGoodSO().name.ToString());
		var count = 1;

		if (data.IsCapacityEnough(goodId, count) == false)
		{
			GameCtrl.instance.ShowIncreaseStorageAnimation();

			slotsAreaCtrl.StopAllCoroutines();
			return;
		}

		data.UpdateStars(firstSlotCtrl.GetGoodSO().starsReward);
		data.UpdateStorage(goodId, count);
		data.SetGoodsCollected(count);
		GameCtrl.instance.ShowGoodCollectedAnimation(goodId, slot_img.transform.position);
		GameCtrl.instance.ShowStarsCollectedAnimation(slot_img.transform.position);

		TimerCtrl.instance.ResetGood(GameCtrl.instance.selectedTop, firstSlotCtrl.GetSlotID());
		slotsAreaCtrl.ShiftBottomSlots();
		slotsAreaCtrl.Populate();
	}

	void OnMouseOver()
	{
		if (GameCtrl.instance.ArePanelsOpen())
		{
			return;
		}
	}

	/// <summary>
	/// A press shrinks the speed-up control to 90 %, and a release or exit restores it. All of
	/// these are ignored while a panel is open.
	/// </summary>
	void OnMouseDown()
	{
		if (GameCtrl.instance.ArePanelsOpen())
		{
			return;
		}

		empty_bottom.transform.localScale = new Vector2(0.9f, 0.9f);
	}

	void OnMouseUp()
	{
		if (GameCtrl.instance.ArePanelsOpen())
		{
			return;
		}

		empty_bottom.transform.localScale = new Vector2(1f, 1f);
	}

	void OnMouseExit()
	{
		if (GameCtrl.instance.ArePanelsOpen())
		{
			return;
		}

		empty_bottom.transform.localScale = new Vector2(1f, 1f);
	}

	/// <summary>
	/// Lets an outside collect-all action run the same click logic on each active slot.
	/// </summary>
	public void CollectAllClicked()
	{
		if (gameObject.activeInHierarchy)
		{
			OnMouseUpAsButton();
		}
	}

	/// <summary>
	/// For a usable, occupied slot the cost picks the action: -1 collects, 0 skips the rest of the
	/// wait for free, and a positive cost is paid in crystals, with the shop opening when they are
	/// short. For a locked slot the unlock price from building.slotCost is paid the same way,
	/// except during the tutorial.
	/// </summary>
	void OnMouseUpAsButton()
	{
		if (GameCtrl.instance.ArePanelsOpen())
		{
			return;
		}

		if (buttonStatus == 1)
		{
			if (occupied)
			{
				if (cost == -1)
				{
					if (GameCtrl.instance.selectedTop == 0)
					{
						CollectGood();
					}
					else
					{
						CollectGoodWhenRestricted();
					}
				}
				else if (cost == 0)
				{
					// Setting cost to -1 first makes IsCompleted true and sends a further click to
					// the collect branch until CalculateCost runs again.
					cost = -1;
					if (GameCtrl.instance.selectedTop == 0)
					{
						AddGoodBonusTime();
					}
					else
					{
						AddGoodBonusTimeForNextSlots();
					}
					CanBeCollected();
				}
				else
				{
					// For example, 5 crystals against a cost of 5 leaves 0 and passes, while a
					// cost of 6 opens the shop.
					if (data.crystals - cost >= 0)
					{
						data.UpdateCrystals(-cost);
						AnalyticsCtrl.instance.CustomEventDiamondsSpent("DiamondsSpent", "GoodBonusTime", cost);
						if (GameCtrl.instance.selectedTop == 0)
						{
							AddGoodBonusTime();
						}
						else
						{
							AddGoodBonusTimeForNextSlots();
						}
						CanBeCollected();
					}
					else
					{
						GameCtrl.instance.shopPanelCtrl.Show();
					}
					SoundsCtrl.instance.PlayButtonSound();
				}
			}
		}
		else if (buttonStatus == 2)
		{
			if (GameCtrl.instance.tutorialCtrl.EndOfTutorial() == false)
			{
				// restrict action
				return;
			}

			if (data.crystals - building.slotCost[slotID] >= 0)
			{
				data.UpdateCrystals(-building.slotCost[slotID]);
				AnalyticsCtrl.instance.CustomEventDiamondsSpent("DiamondsSpent", "UnlockSlot", building.slotCost[slotID]);
				TimerCtrl.instance.UnlockSlot(GameCtrl.instance.selectedTop, slotID);
				slotsAreaCtrl.Populate();
			}
			else
			{
				GameCtrl.instance.shopPanelCtrl.Show();
			}
			SoundsCtrl.instance.PlayButtonSound();
		}
		// This runs after every click not stopped by an open panel, even when nothing changed.
		TimerCtrl.instance.DoUpdateSlotOccupied(GameCtrl.instance.selectedTop, slotID);
	}

	/// <summary>
	/// The bonus is this slot's remaining time, truncated to whole seconds.
	/// </summary>
	void AddGoodBonusTime()
	{
		TimerCtrl.instance.AddGoodBonusTime(GameCtrl.instance.selectedTop, slotID, (int)time);
	}

	/// <summary>
	/// In restricted mode the same bonus, this slot's remaining seconds, goes to every occupied
	/// index from 0, because later slots' times can include the time of earlier slots.
	/// </summary>
	void AddGoodBonusTimeForNextSlots()
	{
		var slotsOccupied = slotsAreaCtrl.GetSlotsOccupied();
		for (int i = 0; i < slotsOccupied; i++)
		{
			TimerCtrl.instance.AddGoodBonusTime(GameCtrl.instance.selectedTop, i, (int)time);
		}
	}

	/// <summary>
	/// Rebuilds the slot from saved data. It stops a pending trigger enable, reinitialises the
	/// slot, picks the building for selectedTop and then fills the slot by status. Triggers come
	/// back 0.1 s later only for status 1.
	/// </summary>
	public void SetStatus(int status)
	{
		if (triggersEnabledCoroutine != null)
		{
			StopCoroutine(triggersEnabledCoroutine);
		}
		triggersEnabled = false;

		SetData();
		InitFirst();

		buttonStatus = status;
		building = ScriptableObjects.instance.buildingsProduction[GameCtrl.instance.selectedTop];

		// occupied
		if (status == 1)
		{
			bottomSlots = data.buildingsProduction[GameCtrl.instance.selectedTop].bottomSlots;

			var goodName = bottomSlots[slotID].goodName.ToString();

			// A saved name other than None restores the running good, whose time TimerCtrl still
			// holds.
			if (goodName != Settings.Goods.None.ToString())
			{
				AssignSO(data.GetGoodSO(data.GetGoodIdByName(goodName)));
				PopulateWithGood();
			}
			else
			{
				Init();
			}

			gameObject.SetActive(true);

			triggersEnabledCoroutine = StartCoroutine(EnableTriggerCoroutine());
		}
		// available
		else if (status == 2)
		{
			bottomSlots = data.buildingsProduction[GameCtrl.instance.selectedTop].bottomSlots;
			PopulateWithPlus();
			gameObject.SetActive(true);
		}
		// disabled
		else if (status == 3)
		{
			gameObject.SetActive(false);
		}

		DoUpdate();
	}

	/// <summary>
	/// Empty drop-target state. The component needs at least two Collider2D components: index 0 is
	/// on here and index 1 is off.
	/// </summary>
	void Init()
	{
		slotColliders[0].enabled = true;
		slotColliders[1].enabled = false;
		occupied = false;
		hasCompleted = true;

		slot_bg.GetComponent<Image>().sprite = slot_dragHere;
		slot_bg.transform.rotation = Quaternion.identity;
		slot_img.SetActive(false);

		empty_top.SetActive(false);
		empty_bottom.SetActive(false);
		empty_bottom_ready.SetActive(false);
	}

	public void AssignSO(GoodSO good)
	{
		goodSO = good;
	}

	/// <summary>
	/// During the dragResource tutorial step no production time is set and the tutorial advances.
	/// Otherwise levels up to maxLevelTimeBoost use the fixed starting time, and higher levels use
	/// GetNewTimeGood.
	/// </summary>
	public void UpdateGlobalTimer()
	{
		TimerCtrl.instance.SetGoodName(GameCtrl.instance.selectedTop, slotID, goodSO.name);

		if (GameCtrl.instance.tutorialCtrl.tutorial.helper == "dragResource")
		{
			GameCtrl.instance.tutorialCtrl.BGClicked();
		}
		else
		{
			if (data.currentLevel <= GameCtrl.instance.maxLevelTimeBoost)
			{
				TimerCtrl.instance.SetTimeForNewGood(GameCtrl.instance.selectedTop, slotID, GameCtrl.instance.timeForBuildingWhenStarting);
			}
			else
			{
				TimerCtrl.instance.SetTimeForNewGood(GameCtrl.instance.selectedTop, slotID, GameCtrl.instance.GetNewTimeGood(goodSO.time, goodSO.building.ToString()));
			}
		}
	}

	/// <summary>
	/// Works like UpdateGlobalTimer without the tutorial step, but above the boost level it adds
	/// the total time of the earlier slots. For example, 60 s of its own behind 120 s already
	/// queued gives 180 s.
	/// </summary>
	public void UpdateGlobalTimerRestricted()
	{
		var previousSlotsTotalTime = slotsAreaCtrl.GetPreviousSlotsTotalTime();
		TimerCtrl.instance.SetGoodName(GameCtrl.instance.selectedTop, slotID, goodSO.name);
		if (data.currentLevel <= GameCtrl.instance.maxLevelTimeBoost)
		{
			TimerCtrl.instance.SetTimeForNewGood(GameCtrl.instance.selectedTop, slotID, GameCtrl.instance.timeForBuildingWhenStarting);
		}
		else
		{
			TimerCtrl.instance.SetTimeForNewGood(GameCtrl.instance.selectedTop, slotID, GameCtrl.instance.GetNewTimeGood(goodSO.time, goodSO.building.ToString()) + previousSlotsTotalTime);
		}

	}

	/// <summary>
	/// Needs goodSO and a TimerCtrl entry for this slot. It switches to the producing look and
	/// derives the cost from the remaining time.
	/// </summary>
	public void PopulateWithGood()
	{
		slotColliders[0].enabled = false;
		slotColliders[1].enabled = true;
		occupied = true;
		hasCompleted = false;
		time = TimerCtrl.instance.GetGoodTimeLeft(GameCtrl.instance.selectedTop, slotID);

		slot_bg.GetComponent<Image>().sprite = slot_empty;
		slot_bg.transform.rotation = Quaternion.identity;
		slot_img.GetComponent<Image>().sprite = goodSO.sprite;
		slot_img.SetActive(true);

		empty_bottom_ready.SetActive(false);

		CalculateCost();
		DoUpdate();
	}

	/// <summary>
	/// Locked look, priced by slotCost at this slot's index.
	/// </summary>
	void PopulateWithPlus()
	{
		slotColliders[0].enabled = false;
		slotColliders[1].enabled = true;
		occupied = false;
		hasCompleted = true;

		slot_bg.GetComponent<Image>().sprite = slot_locked;
		slot_bg.transform.rotation = Quaternion.identity;
		slot_img.SetActive(false);

		empty_top.SetActive(false);
		empty_bottom.SetActive(true);
		empty_bottom_ready.SetActive(false);

		ShowPlusActive();
	}

	/// <summary>
	/// Runs only while the speed-up controls are shown. Time left is capped at 14400 s. If it still
	/// exceeds the good's production time, TimerCtrl first recomputes it, and failing that the time
	/// is overridden with production time plus bonus. For example, 5000 s left for a 3600 s good
	/// with no bonus ends at 3600 s.
	/// </summary>
	void UpdateTimer()
	{
		if (empty_top.activeInHierarchy)
		{
			time = TimerCtrl.instance.GetGoodTimeLeft(GameCtrl.instance.selectedTop, slotID);
			timeForNewGood = GameCtrl.instance.GetNewTimeGood(goodSO.time, goodSO.building.ToString());
			goodBonusTime = TimerCtrl.instance.GetBonusTime(GameCtrl.instance.selectedTop, slotID);

			if (time > 14400f)
			{
				time = 14400f;
			}

			if (time > timeForNewGood)
			{
				TimerCtrl.instance.ForceUpdateTimeForGood(GameCtrl.instance.selectedTop, slotID);
				time = TimerCtrl.instance.GetGoodTimeLeft(GameCtrl.instance.selectedTop, slotID);
			}

			if (time > timeForNewGood)
			{
				TimerCtrl.instance.OverrideTimeForNewGood(GameCtrl.instance.selectedTop, slotID, ((int)timeForNewGood + goodBonusTime));
				time = TimerCtrl.instance.GetGoodTimeLeft(GameCtrl.instance.selectedTop, slotID);
			}

			if (time <= 0)
			{
				hasCompleted = true;
			}

			CalculateCost();
		}
	}

	public bool IsCompleted()
	{
		if (occupied && cost == -1 && buttonStatus == 1)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Returns the saved timeLeft from bottomSlots rather than the cached time, and 0 for empty,
	/// locked or hidden slots.
	/// </summary>
	public int GetTimeLeft()
	{
		if (occupied && buttonStatus == 1)
		{
			return bottomSlots[slotID].timeLeft;
		}
		else
		{
			return 0;
		}
	}

	/// <summary>
	/// The cost picks the look, and the time is shown rounded up, so 0.2 s displays as 1 s.
	/// </summary>
	void CalculateCost()
	{
		cost = GameCtrl.instance.GetCostForTimers(time);
		if (cost == -1)
		{
			HasCompleted();
		}
		else if (cost == 0)
		{
			CanBeCollected();
		}
		else
		{
			HasNotCompleted();
		}
		txtRemainingTime.text = GF.instance.FormatTime((int)Mathf.Ceil(time));
	}

	/// <summary>
	/// Finished look: collider 0 takes clicks and the collectable sprite shows.
	/// </summary>
	void HasCompleted()
	{
		slotColliders[0].enabled = true;
		slotColliders[1].enabled = false;
		hasCompleted = true;
		empty_top.SetActive(false);
		empty_bottom.SetActive(false);
		empty_bottom_ready.SetActive(true);

		slot_bg.GetComponent<Image>().sprite = slot_collectable;
		slot_bg.transform.rotation = Quaternion.identity;
	}

	/// <summary>
	/// Free-skip look: the crystal price is hidden and the free label is shown.
	/// </summary>
	void CanBeCollected()
	{
		slotColliders[0].enabled = true;
		slotColliders[1].enabled = false;
		empty_bottom.SetActive(true);
		txtFree.gameObject.SetActive(true);
		empty_bottom_ready.SetActive(false);
		crystal.SetActive(false);
		txtCost.gameObject.SetActive(false);
	}

	/// <summary>
	/// Paid-skip look, showing the crystal cost.
	/// </summary>
	void HasNotCompleted()
	{
		empty_bottom.SetActive(true);
		empty_bottom_ready.SetActive(false);
		txtFree.gameObject.SetActive(false);
		txtCost.text = cost.ToString();
		crystal.SetActive(true);
		txtCost.gameObject.SetActive(true);
	}

	/// <summary>
	/// Shows the unlock price with the crystal icon.
	/// </summary>
	void ShowPlusActive()
	{
		empty_bottom.SetActive(true);
		empty_bottom_ready.SetActive(false);
		txtFree.gameObject.SetActive(false);
		txtCost.text = building.slotCost[slotID].ToString();
		crystal.SetActive(true);
		txtCost.gameObject.SetActive(true);
	}
}
