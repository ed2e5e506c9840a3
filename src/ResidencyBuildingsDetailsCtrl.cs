using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// Popup with a residence's name, its population now and at the next level, and one badge per
/// service; hides the initiative title while open and brings it back on Hide.
/// </summary>
public class ResidencyBuildingsDetailsCtrl : MonoBehaviour
{
    public TMP_Text txt_building_name;
    public TMP_Text txt_population;
    public TMP_Text txt_population_max;

    public List<BadgeCtrl> badges;

    private bool titleVisible;

    /// <summary>
    /// The title is restored only if Show found it visible.
    /// </summary>
    public void Hide()
    {
        gameObject.SetActive(false);

        if (titleVisible == true)
        {
            GameCtrl.instance.residencyBuildingsTitle.Show();
        }
    }

    /// <summary>
    /// _currentLevel is the population the services allow (rich text), _maxLevel the population at
    /// the next level; _services must not be longer than badges or the loop throws.
    /// </summary>
    public void Show(string _name, string _currentLevel, string _maxLevel, bool[] _services)
    {
        // Must be read before the title is hidden, otherwise it is always false and Hide would
        // never bring the title back.
        titleVisible = GameCtrl.instance.residencyBuildingsTitle.gameObject.activeInHierarchy;

        if (titleVisible == true)
        {
            GameCtrl.instance.residencyBuildingsTitle.Hide();
        }

        txt_building_name.text = _name;

        txt_population.text = _currentLevel;
        txt_population_max.text = _maxLevel;

        gameObject.SetActive(true);

        // Badges past _services.Length keep whatever state they had from the previous Show.
        for (var i = 0; i < _services.Length; i++)
        {
            badges[i].Activate(_services[i]);
        }
    }
}
