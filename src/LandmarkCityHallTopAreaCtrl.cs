using UnityEngine;

/// <summary>
/// Holds the city hall top strip's visibility toggle only.
/// </summary>
public class LandmarkCityHallTopAreaCtrl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Hides()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }
}
