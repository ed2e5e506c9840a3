/*
 * Quit confirmation panel toggled by the Escape key; it mirrors its visibility in
 * GameCtrl.quitPanelVisible and logs a screen visit each time it opens.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class QuitPanelCtrl : MonoBehaviour
{
    public GameObject panel;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape)) {
            if(panel.activeInHierarchy) Hide();
            else Show();
        }
    }

    public void Show() {
        panel.SetActive(true);
        GameCtrl.instance.quitPanelVisible = true; 
        AnalyticsEvent.ScreenVisit("Quit");
    }

    public void Hide() {
        panel.SetActive(false);
        GameCtrl.instance.quitPanelVisible = false;
    }

    public void YesClicked() {
        // Application.Quit closes a player build and has no effect in the editor.
        Application.Quit();
    }

    public void NoClicked() {
        Hide();
    }
}
