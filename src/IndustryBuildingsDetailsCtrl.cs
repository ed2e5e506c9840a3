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
    /// s0 is the name, s1_0 and s1_1 the two timer texts, s2 the tax; servicesBool must not be
    /// longer than badges or the loop throws.
    /// </summary>
    public void Show(string s0, string s1_0, string s1_1, string s2, bool[] servicesBool)
    {
        // Must be read before the title is hidden, otherwise it is always false and Hide would
        // never bring the title back.
        titleVisible = GameCtrl.instance.industryBuildingsTitle.gameObject.activeInHierarchy;
        
        if (titleVisible == true)
        {
            GameCtrl.instance.industryBuildingsTitle.Hide();
        }
        
        txt_building_timers.text = s1_0;
        txt_timers.text = s1_1;
        
        txt_tax.text = s2;
        
        txt_building_name.text = s0;

        gameObject.SetActive(true);

        // Badges past servicesBool.Length keep whatever state they had from the previous Show.
        for (var i = 0; i < servicesBool.Length; i++)
        {
            badges[i].Activate(servicesBool[i]);
        }
    }
}
