/*
 * Shows a landmark's name, spaced by GF.AddSpaces, as the title and makes the title visible.
 */
using UnityEngine;

public class LandmarksTitleAreaCtrl : MonoBehaviour
{
	public TMPro.TMP_Text txt_title;

	void Awake()
	{
        
	}
	
	void Start()
	{
		
	}

	void Update()
	{
		
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void Populate(string _name)
	{
		gameObject.SetActive(true);
		txt_title.text = GF.instance.AddSpaces(_name.ToString());
	}
}
