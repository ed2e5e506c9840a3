/*
 * Sets this object's MeshRenderer sorting order to 8 on Start, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ChangeSortingOrder : MonoBehaviour
{
    void Start()
    {
        MeshRenderer meshRenderer = this.gameObject.GetComponent<MeshRenderer>();
        meshRenderer.sortingOrder = 8;
    }
}
