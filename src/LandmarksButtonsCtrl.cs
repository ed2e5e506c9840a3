/*
 * Manages the row of landmark selector buttons. Init runs once and fills every child button from
 * the save data. ItemClicked moves the selection marker onto the button at GameCtrl's selectedTop.
 * It then refreshes LandmarksCtrl, centres the bar on the marker and recolours the buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class LandmarksButtonsCtrl : MonoBehaviour
{   
	public static LandmarksButtonsCtrl instance;
	public LandmarksTopBarCtrl topBarCtrl;

	public GameObject selectedTriangle;

	/// <summary>
	/// Filled in child order but indexed by selectedTop, so child order must match the landmark
	/// ids.
	/// </summary>
	List<LandmarksTopBarButtonCtrl> buttonList = new List<LandmarksTopBarButtonCtrl>();
	GameObject button;

    private void Awake()
	{
        if (instance == null) instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

	public void UpdateCheckMark(int i, bool val)
	{
		if (i < buttonList.Count)
		{
			buttonList[i].ShowCheckMark(val);
		}
	}

	private void Init()
	{
		if (buttonList.Count == 0)
		{
			int id;
			foreach (Transform t in this.gameObject.transform)
			{
				button = t.gameObject;
				// A child named "Landmark_2" gets id 2; a name without an underscore throws.
				id = int.Parse(button.name.Split('_')[1]);
				button.GetComponent<LandmarksTopBarButtonCtrl>().Populate(id, GameCtrl.instance.data.buildingsLandmarks[id].name);
				buttonList.Add(button.GetComponent<LandmarksTopBarButtonCtrl>());
			}
		}
	}

	public void Populate()
	{
		// Detaches the marker from any button and hides it before the list is built and a
		// selection is made.
		PutBorderInsideButton(null);
		Init();
		this.gameObject.SetActive(true);
		ItemClicked();
	}

	IEnumerator ItemClickedCoroutine()
	{
		yield return new WaitForEndOfFrame();
		ItemClicked();
	}

	public void ItemClicked()
	{
		button = buttonList[GameCtrl.instance.selectedTop].gameObject;

		selectedTriangle.transform.position = new Vector2(button.transform.position.x, selectedTriangle.transform.position.y);
		selectedTriangle.SetActive(true);

		LandmarksCtrl.instance.Populate();

		topBarCtrl.CenterOnItem(selectedTriangle.GetComponent<RectTransform>());
		PutBorderInsideButton(button);
		ShowSelected(GameCtrl.instance.selectedTop);
	}

	private void PutBorderInsideButton(GameObject button)
	{
		if (button != null)
		{
			// Keeping the world position means reparenting does not move the marker on screen.
			selectedTriangle.transform.SetParent(button.transform, true);
			selectedTriangle.SetActive(true);
		}
		else 
		{
			selectedTriangle.transform.SetParent(gameObject.transform.parent.transform, true);
			selectedTriangle.SetActive(false);
		}
	}


	private void ShowSelected(int i)
	{
		for (int j = 0; j < buttonList.Count; j++)
		{
			if (i != j)
			{
				// Colour index 1 marks the selected button; all others get 0.
				buttonList[j].UpdateColor(0);
			}
			else
			{
				buttonList[j].UpdateColor(1);
			}
		}
	}
}
