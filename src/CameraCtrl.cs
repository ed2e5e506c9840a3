/*
 * Component with empty Start and Update; attaching it adds no behavior.
 */
using UnityEngine;

public class CameraCtrl : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
