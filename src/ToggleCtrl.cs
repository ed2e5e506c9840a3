/*
 * Shows one of two objects to match a boolean; setting isOn stores the value and makes exactly one
 * object active.
 */
using UnityEngine;

public class ToggleCtrl : MonoBehaviour {

	public GameObject toggle_on;
	public GameObject toggle_off;
	private bool on = false;

	public bool isOn
	{
		get
		{
			return on;
		}
		set
		{
			on = value;
			if (value == true)
			{
				toggle_on.SetActive(true);
				toggle_off.SetActive(false);
			}
			else
			{
				toggle_on.SetActive(false);
				toggle_off.SetActive(true);
			}
		}
	}
}
