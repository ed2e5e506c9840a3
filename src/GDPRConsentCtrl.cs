using UnityEngine;
using UnityEngine.Analytics;

/// <summary>
/// Asks once for consent to personalised ads. The answer is saved in data.gdprChoice and
/// AppodealCtrl.Init, which stopped to wait for it, is run again.
/// </summary>
public class GDPRConsentCtrl : MonoBehaviour
{
    public static GDPRConsentCtrl instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        GameCtrl.instance.gdprPanelVisible = true;
        AnalyticsEvent.ScreenVisit("GDPRConsent");
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        GameCtrl.instance.gdprPanelVisible = false;
    }

    public void YesClicked()
    {
        SetChoice(Settings.GDPRChoices.YES);
    }

    public void NoClicked()
    {
        SetChoice(Settings.GDPRChoices.NO);
    }

    /// <summary>
    /// The panel is hidden before the ads start, so the visible flag is already false when Init
    /// runs.
    /// </summary>
    void SetChoice(Settings.GDPRChoices _choice)
    {
        GameCtrl.instance.data.gdprChoice = _choice;
        Hide();
        AppodealCtrl.instance.Init();
    }
}
