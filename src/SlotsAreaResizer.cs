/*
 * Lays out the slots area and the panels around it every frame, in edit mode as well. The slots
 * rect height is the flow's padding plus its layout height. The slots rect, the not-built area,
 * the per-category building rects and the quests rect get a bottom offset equal to the banner
 * height, so they start above the banner. The general building rect starts above both: with a
 * banner 150 high and slots 400 high, its bottom offset is 550. The first instance to wake becomes
 * the shared instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

[ExecuteInEditMode]
public class SlotsAreaResizer : MonoBehaviour {
	public static SlotsAreaResizer instance;
	public SlotsLayoutGroup flow;
	public RectTransform slotsRect;
	public RectTransform bannerRect;
	public RectTransform buildingRect;
	public RectTransform buildingRectResidency;
	public RectTransform buildingRectIndustry;
	public RectTransform buildingRectServices;
	public RectTransform buildingRectLandmarks0;
	public RectTransform buildingRectLandmarks1;
	public RectTransform buildingRectLandmarks2;
	public RectTransform buildingRectLandmarks3;
	public RectTransform buildingRectLandmarks4;
	public RectTransform buildingRectLandmarks5;
	public RectTransform notBuiltArea;
	public RectTransform questsRect;
	private Vector2 resolution;

	private void Awake(){
		if(instance == null){
			instance = this;
		}
		resolution = new Vector2(Screen.width, Screen.height);
	}

	// Update is called once per frame
	void Update () {
		// Resizes each frame whether or not the screen size changed; the stored resolution only
		// records the latest size.
		if (resolution.x != Screen.width || resolution.y != Screen.height){
			UpdateSizes();
			resolution.x = Screen.width;
			resolution.y = Screen.height;
		}
		UpdateSizes();
	}	

	public void UpdateSizes(){
		// The height is set first because buildingRect below reads it.
		slotsRect.sizeDelta = new Vector2(slotsRect.sizeDelta.x, flow.GetPadding() + flow.GetLayoutHeight());
		
		slotsRect.offsetMin = new Vector2(slotsRect.offsetMin.x, bannerRect.sizeDelta.y);
		notBuiltArea.offsetMin = new Vector2(notBuiltArea.offsetMin.x, bannerRect.sizeDelta.y);
		buildingRect.offsetMin = new Vector2(buildingRect.offsetMin.x, slotsRect.sizeDelta.y + bannerRect.sizeDelta.y); 

		buildingRectResidency.offsetMin = new Vector2(buildingRectResidency.offsetMin.x, bannerRect.sizeDelta.y);
		buildingRectIndustry.offsetMin = new Vector2(buildingRectIndustry.offsetMin.x, bannerRect.sizeDelta.y);
		buildingRectServices.offsetMin = new Vector2(buildingRectServices.offsetMin.x, bannerRect.sizeDelta.y);
		buildingRectLandmarks0.offsetMin = new Vector2(buildingRectLandmarks0.offsetMin.x, bannerRect.sizeDelta.y);
		buildingRectLandmarks1.offsetMin = new Vector2(buildingRectLandmarks0.offsetMin.x, bannerRect.sizeDelta.y);	
		buildingRectLandmarks2.offsetMin = new Vector2(buildingRectLandmarks0.offsetMin.x, bannerRect.sizeDelta.y);
		buildingRectLandmarks3.offsetMin = new Vector2(buildingRectLandmarks0.offsetMin.x, bannerRect.sizeDelta.y);
		buildingRectLandmarks4.offsetMin = new Vector2(buildingRectLandmarks0.offsetMin.x, bannerRect.sizeDelta.y);
		buildingRectLandmarks5.offsetMin = new Vector2(buildingRectLandmarks0.offsetMin.x, bannerRect.sizeDelta.y);
		
		questsRect.offsetMin = new Vector2(questsRect.offsetMin.x, bannerRect.sizeDelta.y);
	}
}
