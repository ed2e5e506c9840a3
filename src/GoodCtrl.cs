using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One good button of the goods row. An open good (buttonStatus 1) is dragged onto a production
/// slot, whose trigger reads goodSO; a locked good (2) stays in place. Either shows its details
/// while pressed.
/// </summary>
public class GoodCtrl : MonoBehaviour
{
    public GoodSO goodSO;
    public int buttonStatus;

    public GameObject img_lock;

    private Image image;

    private Vector3 homePosition;
    private Vector3 screenPoint;
    private Vector3 offset;
    private bool pressed;

    public void Populate(GoodSO _good, int _buttonStatus)
    {
        goodSO = _good;
        buttonStatus = _buttonStatus;

        image = GetComponent<Image>();
        image.sprite = goodSO.sprite;

        img_lock.SetActive(buttonStatus == 2);
    }

    /// <summary>
    /// Keeps the place to return to and the grab offset, so the good does not jump to the pointer.
    /// </summary>
    void OnMouseDown()
    {
        if (GameCtrl.instance.ArePanelsOpen())
        {
            return;
        }

        pressed = true;
        homePosition = transform.position;

        screenPoint = Camera.main.WorldToScreenPoint(transform.position);
        offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

        MiddleAreaCtrl.instance.ButtonDown(gameObject);
    }

    void OnMouseDrag()
    {
        if (!pressed || buttonStatus != 1)
        {
            return;
        }

        Vector3 curPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

        transform.position = curPosition + offset;
    }

    /// <summary>
    /// Puts the good back in its row and hides its details. SlotCtrl calls it too when the dropped
    /// good cannot be afforded; the good then stays home until the next press.
    /// </summary>
    public void OnMouseUp()
    {
        if (!pressed)
        {
            return;
        }

        pressed = false;
        transform.position = homePosition;

        MiddleAreaCtrl.instance.ButtonUp();
    }
}
