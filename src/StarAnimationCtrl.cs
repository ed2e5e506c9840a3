/*
 * Turns its object one degree around z every frame, so the speed follows the frame rate.
 */
using UnityEngine;

public class StarAnimationCtrl : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
		transform.Rotate(new Vector3(0, 0, 1));
	}
}
