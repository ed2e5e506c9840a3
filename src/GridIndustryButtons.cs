/*
 * Runs in edit mode as well, but Start and Update are empty.
 */
using UnityEngine;


[ExecuteInEditMode]
public class GridIndustryButtons : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
