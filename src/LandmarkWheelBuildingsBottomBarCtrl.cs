/*
 * Bottom bar of a wheel landmark that holds mini-game items. Init gathers a LandmarkGameItemCtrl
 * from each direct child once. PopulateAfterBuilt fills item i from the i-th mini-game save and
 * settings entry. DoUpdate forwards frame updates while the bar is active, and BuildClicked hides
 * the bar before calling the wheel controller.
 */
using System.Collections.Generic;
using UnityEngine;

public class LandmarkWheelBuildingsBottomBarCtrl : MonoBehaviour
{
	public LandmarkWheelCtrl landmarkCtrl;
	List<LandmarkGameItemCtrl> items;	
	DataCtrl data;

	void Start()
	{
        
	}

	void Update()
	{
        
	}

	void SetData()
	{
		if(data == null || data != GameCtrl.instance.data)
		{
			data = GameCtrl.instance.data;
		}
	}

	public void Init()
	{
		SetData();
		// Built only once; child order sets each item's index.
		if(items == null)
		{
			items = new List<LandmarkGameItemCtrl>();
			foreach (Transform t in gameObject.transform)
			{
				items.Add(t.GetComponent<LandmarkGameItemCtrl>());
			}
		}
	}

	public void DoUpdate()
	{
		if(!gameObject.activeInHierarchy)
		{
			return;
		}
		
		// Nothing to update before Init has built the list.
		if(items == null)
		{
			return;
		}

		int count = items.Count;
		for (int i = 0; i < count; i++)
		{
			items[i].DoUpdate();
		}
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void BuildClicked()
	{
		gameObject.SetActive(false);
		landmarkCtrl.BuildClicked();
	}

	public void PopulateBeforeBuilt()
    {
        Hide();
    }

	public void PopulateAfterBuilt()
    {
		Show();
        Init();
        int count = items.Count;
        for (int i = 0; i < count; i++)
        {
            // Indexed by child position, so both mini-game lists need at least as many entries as
            // there are children.
            items[i].Populate(i, data.miniGames[i], ScriptableObjects.instance.miniGames[i]);
        }
    }
}
