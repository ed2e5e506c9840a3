/*
 * Resets world rotation every frame, in edit mode too, so the object stays upright while its
 * parent spins.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class WheelRotationFix : MonoBehaviour
{
    void Start()
    {
    }


    void Update()
    {
        transform.rotation = Quaternion.identity;
    }
}
