/*
 * Fills the storage panel. Populate clears the good entries and adds one prefab instance per good
 * with a count above 0. It hides the upgrade button once goodsCapacity reaches maxCapacity, writes
 * the total against capacity, scrolls back and shows the count view. ShowGoodDescription swaps the
 * count and slider for a title and description after 0.3 s; HideGoodDescription cancels a pending
 * swap and restores the count view.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class StorageDisplayCtrl : MonoBehaviour {
	public static StorageDisplayCtrl instance;
	private DataCtrl data;
	public TMP_Text text_count;
	public TMP_Text text_title;
	public TMP_Text text_description;
	public Slider slider;
	public GameObject goodsGO;
	public GameObject goodPrefab;
	public GameObject upgradeBtn;
	public ScrollRect scrollRect;
	private Coroutine showCoroutine;
	private GameObject good;
	private GoodSO goodSO;

	void Awake(){
		if(instance == null){
			instance = this;
		}
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	private void SetData(){
		if (data == null || data != GameCtrl.instance.data){
			data = GameCtrl.instance.data;
		}
	}

	public void Populate(){
		SetData();
		DestroyAllGoods();

		for (int i = 0; i < data.GetAllGoodsCount(); i++){
			if (data.GetGoodCount(i) > 0){
				good = Instantiate(goodPrefab, goodsGO.transform);
				goodSO = data.GetGoodSO(i);
				good.GetComponent<GoodStoragePanelCtrl>().Populate(goodSO);
			}
		}

		if (data.goodsCapacity >= data.maxCapacity){
			upgradeBtn.SetActive(false);
		} else {
			upgradeBtn.SetActive(true);
		}

		PopulateCount();

		ResetScroll();
		HideGoodDescription();
	}

	private void ResetScroll(){
		// Zero is the bottom-left of the scroll content.
		scrollRect.normalizedPosition = Vector3.zero;
	}

	public void PopulateCount(){
		// Skipped while inactive or before Populate has set data; with 120 goods and a capacity of
		// 200, the text reads 120/200 and the slider stands at 120 of 200.
		if(gameObject.activeInHierarchy && data != null) {
			text_count.text = this.data.GetGoodsTotal() + "/" + data.goodsCapacity;
			slider.maxValue = data.goodsCapacity;
			slider.value = data.GetGoodsTotal();
		}
	}

	private void DestroyAllGoods(){
		foreach(Transform child in goodsGO.transform) {
		 	// Destroy takes effect at the end of the frame, so the children remain present until
		 	// then.
		 	Destroy(child.gameObject);
		}
	}

	public void Close(){
		DestroyAllGoods();
	}

	public void ShowGoodDescription(string title, string description){
		showCoroutine = StartCoroutine(ShowGoodDescriptionCoroutine(title, description));
	}

	private IEnumerator ShowGoodDescriptionCoroutine(string title, string description){
		yield return new WaitForSeconds(0.3f);
		slider.gameObject.SetActive(false);
		text_count.gameObject.SetActive(false);
		text_title.text = title;
		text_description.text = description;
		text_title.gameObject.SetActive(true);
		text_description.gameObject.SetActive(true);
	}

	public void HideGoodDescription(){
		if(showCoroutine != null){
			StopCoroutine(showCoroutine);
			showCoroutine = null;
		}
		slider.gameObject.SetActive(true);
		text_count.gameObject.SetActive(true);
		text_title.gameObject.SetActive(false);
		text_description.gameObject.SetActive(false);
	}
}
