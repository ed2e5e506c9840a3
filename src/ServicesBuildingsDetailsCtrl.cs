/*
 * Shows and hides the shared services details popup. Show records whether the initiative title was
 * visible and hides it, and Hide brings the title back only in that case, so the two calls work as
 * a pair.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class ServicesBuildingsDetailsCtrl : MonoBehaviour
{
    public TMP_Text txt_building_name;
    public TMP_Text txt_timers;
    public TMP_Text txt_tax;
    public TMP_Text txt_description;
    public Image badgeImage;
  

    private bool titleVisible;

    // Use this for initialization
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
        if (titleVisible)
            GameCtrl.instance.servicesBuildingsTitle.Show();
    }

    /// <summary>
    /// Callers pass the hint as _timers and the summary as _tax; each text goes into the field with
    /// the matching name.
    /// </summary>
    public void Show(string _name, string _timers, string _tax, string _description, Sprite _badgeIcon)
    {
        titleVisible = GameCtrl.instance.servicesBuildingsTitle.gameObject.activeInHierarchy;
        if (titleVisible)
            GameCtrl.instance.servicesBuildingsTitle.Hide();
        txt_timers.text = _timers;
        txt_tax.text = _tax;
        txt_building_name.text = _name;
        txt_description.text = _description;
        badgeImage.sprite = _badgeIcon;
        gameObject.SetActive(true);
    }
}
