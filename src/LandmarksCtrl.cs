/*
 * Switches between the six landmark panels based on GameCtrl.instance.selectedTop and keeps them
 * refreshed. Awake registers the first instance as the static singleton. Show(int) writes the
 * index into GameCtrl, runs TimerCtrl's update and repopulates the top bar. Populate shows the
 * panel matching the index, hides the rest, then calls DoUpdate, which refreshes all six panels
 * only while this object is active in the hierarchy. LeftClicked and RightClicked step the index
 * by one, clamped to the range 0 to buildingsLandmarks.Length minus 1.
 */
using UnityEngine;

public class LandmarksCtrl : MonoBehaviour
{
    /// <summary>
    /// Set only by the first Awake; any later instance leaves it pointing at the first one.
    /// </summary>
    public static LandmarksCtrl instance;


    public LandmarksTopBarCtrl topBarCtrl;

    public LandmarkCityHallCtrl landmarkCityHallCtrl;
    public LandmarkMuseumCtrl landmarkMuseumCtrl;
    public LandmarkAirportCtrl landmarkAirportCtrl;
    public LandmarkBusinessCenterCtrl landmarkBusinessCenterCtrl;
    public LandmarkStadiumCtrl landmarkStadiumCtrl;
    public LandmarkWheelCtrl landmarkWheelCtrl;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The index is stored before TimerCtrl and the top bar run, so they see the new selection.
    /// </summary>
    public void Show(int id)
    {
        gameObject.SetActive(true);

        GameCtrl.instance.selectedTop = id;
        TimerCtrl.instance.DoUpdate();
        topBarCtrl.Populate();
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Populate()
    {
        // Index to panel: 0 city hall, 1 museum, 2 wheel, 3 airport, 4 business center, 5 stadium.
        // Any other value leaves every panel as it was, though DoUpdate still runs.
        if (GameCtrl.instance.selectedTop == 0)
        {
            landmarkCityHallCtrl.Show();
            landmarkMuseumCtrl.Hide();
            landmarkAirportCtrl.Hide();
            landmarkBusinessCenterCtrl.Hide();
            landmarkStadiumCtrl.Hide();
            landmarkWheelCtrl.Hide();
        }
        else if (GameCtrl.instance.selectedTop == 1)
        {
            landmarkCityHallCtrl.Hide();
            landmarkMuseumCtrl.Show();
            landmarkAirportCtrl.Hide();
            landmarkBusinessCenterCtrl.Hide();
            landmarkStadiumCtrl.Hide();
            landmarkWheelCtrl.Hide();
        }
        else if (GameCtrl.instance.selectedTop == 2)
        {
            landmarkCityHallCtrl.Hide();
            landmarkMuseumCtrl.Hide();
            landmarkAirportCtrl.Hide();
            landmarkBusinessCenterCtrl.Hide();
            landmarkStadiumCtrl.Hide();
            landmarkWheelCtrl.Show();
        }
        else if (GameCtrl.instance.selectedTop == 3)
        {
            landmarkCityHallCtrl.Hide();
            landmarkMuseumCtrl.Hide();
            landmarkAirportCtrl.Show();
            landmarkBusinessCenterCtrl.Hide();
            landmarkStadiumCtrl.Hide();
            landmarkWheelCtrl.Hide();
        }
        else if (GameCtrl.instance.selectedTop == 4)
        {
            landmarkCityHallCtrl.Hide();
            landmarkMuseumCtrl.Hide();
            landmarkAirportCtrl.Hide();
            landmarkBusinessCenterCtrl.Show();
            landmarkStadiumCtrl.Hide();
            landmarkWheelCtrl.Hide();
        }
        else if (GameCtrl.instance.selectedTop == 5)
        {
            landmarkCityHallCtrl.Hide();
            landmarkMuseumCtrl.Hide();
            landmarkAirportCtrl.Hide();
            landmarkBusinessCenterCtrl.Hide();
            landmarkStadiumCtrl.Show();
            landmarkWheelCtrl.Hide();
        }


        DoUpdate();
    }

    public void Hide()
    {
        // Hides the top bar together with this object.
        topBarCtrl.Hide();
        gameObject.SetActive(false);
    }

    public void Init()
    {
        Populate();
    }

    public void DoUpdate()
    {
        // While this object or a parent is inactive, none of the six panels is refreshed.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        landmarkCityHallCtrl.DoUpdate();
        landmarkMuseumCtrl.DoUpdate();
        landmarkAirportCtrl.DoUpdate();
        landmarkBusinessCenterCtrl.DoUpdate();
        landmarkStadiumCtrl.DoUpdate();
        landmarkWheelCtrl.DoUpdate();
    }

    public void LeftClicked()
    {
        // Clamped at the low end: from 0 the index goes to -1 and back to 0, and Show still reruns
        // the timer update and the top bar.
        GameCtrl.instance.selectedTop -= 1;
        if (GameCtrl.instance.selectedTop < 0)
        {
            GameCtrl.instance.selectedTop = 0;
        }
        Show(GameCtrl.instance.selectedTop);
    }

    public void RightClicked()
    {
        GameCtrl.instance.selectedTop += 1;
        // Clamped at the high end by the landmark asset count: with 6 assets, 5 goes to 6 and is
        // set back to 5.
        if (GameCtrl.instance.selectedTop >  ScriptableObjects.instance.buildingsLandmarks.Length-1)
        {
            GameCtrl.instance.selectedTop = ScriptableObjects.instance.buildingsLandmarks.Length - 1;
        }
        Show(GameCtrl.instance.selectedTop);
    }
}
