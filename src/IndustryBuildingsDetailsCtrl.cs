using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class IndustryBuildingsDetailsCtrl : MonoBehaviour
{
    public TMP_Text txt_building_name;
    public TMP_Text txt_building_timers;
    public TMP_Text txt_timers;
    public TMP_Text txt_tax;

    public List<BadgeCtrl> badges;
    
    private bool titleVisible;

    void Start()
    {
        
    }
    
    void Update()
    {
        
    }

    public void Hide()
    {
        gameObject.SetActive(false);

        if (titleVisible == true)
        {
            GameCtrl.instance.industryBuildingsTitle.Show();
        }
    }

    /// <summary>
    /// _buildingTimers and _timers are the two timer texts; _services must not be longer than
    /// badges or the loop throws.
    /// </summary>
    public void Show(string _name, string _buildingTimers, string _timers, string _tax, bool[] _services)
    {
        // Must be read before the title is hidden, otherwise it is always false and Hide would
        // never bring the title back.
        titleVisible = GameCtrl.instance.industryBuildingsTitle.gameObject.activeInHierarchy;
        
        if (titleVisible == true)
        {
            GameCtrl.instance.industryBuildingsTitle.Hide();
        }
        
        txt_building_timers.text = _buildingTimers;
        txt_timers.text = _timers;
        
        txt_tax.text = _tax;
        
        txt_building_name.text = _name;

        gameObject.SetActive(true);

        // Badges past _services.Length keep whatever state they had from the previous Show.
        for (var i = 0; i < _services.Length; i++)
        {
            badges[i].Activate(_services[i]);
        }
    }
}
