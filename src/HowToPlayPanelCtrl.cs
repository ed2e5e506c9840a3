/*
 * Shows or hides the how-to-play panel and copies its visibility into GameCtrl's
 * panelHowToPlayVisible flag. Each toggle is recorded on the server as its own event. The first
 * instance becomes the shared one.
 */
using UnityEngine;

public class HowToPlayPanelCtrl : MonoBehaviour {

    public static HowToPlayPanelCtrl instance;

	// Use this for initialization
	void Awake () {

        if (instance == null)
        {
            instance = this;
        }

    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Show()
    {
        this.gameObject.SetActive(true);
        GameCtrl.instance.panelHowToPlayVisible = true;
        GameCtrl.instance.serverCtrl.RecordOnServer("clicked_how_to_play_true");
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
        GameCtrl.instance.panelHowToPlayVisible = false;
        GameCtrl.instance.serverCtrl.RecordOnServer("clicked_how_to_play_false");
    }
}
