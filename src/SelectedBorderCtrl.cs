/*
 * Moves this object onto the chosen target's position every frame, logging the target each time,
 * until a null target is set.
 */
using UnityEngine;

public class SelectedBorderCtrl : MonoBehaviour {

    GameObject target;
	
	void Start () {
	}
	
    void Update () 
    {
		if (target != null)
        {
            gameObject.transform.position = target.transform.position;
            Debug.Log("target= " + target);
        }



	}

    public void SetTarget(GameObject _target)
    {
        target = _target;

    }

}
