/*
 * Shows a text popup comparing a building level with a services level. Show writes three rich-text
 * lines, placing the string returned by GF.instance.GreenOrRed inside each tag that wraps a
 * floored level. It then moves the panel onto the badge object and calls FixPosition to slide the
 * background sideways before the panel is activated.
 */
using UnityEngine;
using TMPro;

public class ServicesInfoPanel : MonoBehaviour
{
    public static ServicesInfoPanel instance;
    public TMP_Text txt_msg;
    public GameObject bg;
    int middleAreaBoundries = 120; // 1080/9

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void Show(string _nameServices, float _levelServices, string _nameBuilding, float _levelBuilding, GameObject badge)
    {
        txt_msg.text = _nameBuilding + " Level: <" + GF.instance.GreenOrRed(_levelBuilding, _levelServices) + ">" + Mathf.FloorToInt(_levelBuilding) + "</color>";
        txt_msg.text += "\n" + _nameServices + " Level: <" + GF.instance.GreenOrRed(_levelServices, _levelBuilding) + ">" + Mathf.FloorToInt(_levelServices) + "</color>";
        txt_msg.text += "\n\nUpgrade <" + GF.instance.GreenOrRed(_levelBuilding, 100) + ">" + _nameServices + "</color>!";

        transform.position = badge.transform.position;
        FixPosition();

        gameObject.SetActive(true);
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// A world x within ±120 (boundaries included) centers the background. Left of -120 shifts it
    /// to local x 380, and right of 120 shifts it to -380; local y is kept. Example: a badge at x =
    /// -300 gives 380.
    /// </summary>
    void FixPosition()
    {
        if (transform.position.x >= -middleAreaBoundries && transform.position.x <= middleAreaBoundries)
        {
            bg.transform.localPosition = new Vector2(0, bg.transform.localPosition.y);
        }
        else if (transform.position.x < -middleAreaBoundries)
        {
            bg.transform.localPosition = new Vector2(380, bg.transform.localPosition.y);
        }
        else if (transform.position.x > middleAreaBoundries)
        {
            bg.transform.localPosition = new Vector2(-380, bg.transform.localPosition.y);
        }
    }

}
