using UnityEngine;
using TMPro;

/// <summary>
/// Holds the title, timers and tax text for the top strip, and only toggles its own visibility.
/// </summary>
public class LandmarkBusinessCenterTopAreaCtrl : MonoBehaviour
{

    public TMP_Text txt_title;
    public TMP_Text txt_timers;
    public TMP_Text txt_tax;   

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Hide()
    {
        gameObject.SetActive(false); 
        
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }
}
