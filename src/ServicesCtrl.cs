/*
 * Singleton that opens and closes the services screen. Show plays the services sound, hides the
 * title and details panels and repopulates the buildings list, while Hide closes all three.
 */
using UnityEngine;

public class ServicesCtrl : MonoBehaviour
{
    public static ServicesCtrl instance;
    
    public ServicesBuildingsPanel        servicesBuildingsPanel;
    public ServicesBuildingsTitleCtrl   servicesBuildingsTitleCtrl;
    public ServicesBuildingsDetailsCtrl servicesBuildingsDetailsCtrl;

    void Awake()
    {
        // The first instance to wake is kept; later ones leave it in place.
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void Show()
    {
        SoundsCtrl.instance.PlayServicesSound();
        gameObject.SetActive(true);

        servicesBuildingsTitleCtrl.Hide();
        servicesBuildingsDetailsCtrl.Hide();
        
        servicesBuildingsPanel.Populate();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        
        servicesBuildingsPanel.Hide();
        servicesBuildingsDetailsCtrl.Hide();
        servicesBuildingsTitleCtrl.Hide();
    }
}
