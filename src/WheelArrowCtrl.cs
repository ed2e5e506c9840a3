/*
 * Keeps the WheelGoodCtrl from the parent of the last collider staying in its trigger;
 * GetGoodSelected returns it, or null before any contact.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class WheelArrowCtrl : MonoBehaviour
{
    WheelGoodCtrl goodSelected;

    void Start()
    {

    }


    void Update()
    {

    }

    public WheelGoodCtrl GetGoodSelected()
    {
        return goodSelected;
    }

    void OnTriggerStay2D(Collider2D other)
    {
        goodSelected = other.gameObject.transform.parent.GetComponent<WheelGoodCtrl>();
    }
}
