/*
 * Shows a title and message in a popup and hides it by deactivating the object. The first instance
 * is kept as the shared one.
 */
using UnityEngine;
using TMPro;

public class GoodInfoPanel : MonoBehaviour {

    public static GoodInfoPanel instance;
    public TMP_Text txt_title;
    public TMP_Text txt_msg;
    public GameObject bg;

    int middleAreaBoundries = 120;

	void Awake ()
    {
        if (instance == null)
        {
            instance = this;
        }
	}
    
    public void Show(string title, string msg)
    {
        txt_title.text = title;
        txt_msg.text = msg;
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    private void FixPosition()
    {
        // A panel x between -120 and 120 centres the background; e.g. x = -200 moves it to local x
        // 380, and x = 200 moves it to -380.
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
