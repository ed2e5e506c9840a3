/*
 * Fills the top status bar from the game data: level and stars with a slider, population, stored
 * goods against capacity with a slider, crystals, money and passports. Passports appear only once
 * the level reaches the landmark unlock level. Each click handler logs an analytics screen visit,
 * and most also open a panel. When BannerAreaCtrl's dev mode is on, some handlers first add
 * resources. Layout padding follows the screen's aspect ratio, and AnimateStorage shakes the goods
 * icon.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using DG.Tweening;
using static Settings;

public class TopIconsCtrl : MonoBehaviour
{
    /// <summary>
    /// Only the first instance to wake becomes the shared instance; later ones leave it unchanged.
    /// </summary>
    public static TopIconsCtrl instance;

    public GameObject go_level;
    public TMPro.TMP_Text go_level_txt_stars;
    public TMPro.TMP_Text go_level_txt_level;
    public Slider go_level_slider;

    public GameObject go_population;
    public TMPro.TMP_Text go_population_txt;

    public GameObject go_goods;
    public TMPro.TMP_Text go_goods_txt;
    public Slider go_goods_slider;

    public GameObject go_crystals;
    public TMPro.TMP_Text go_crystals_txt;

    public GameObject go_money;
    public TMPro.TMP_Text go_money_txt;

    public GameObject go_passports;
    public TMPro.TMP_Text go_passports_txt;

    public GameObject go_video;

    public HorizontalLayoutGroup hlg1;
    public HorizontalLayoutGroup hlg2;
    public BuildingLandmarksSO buildingSO;

    private DataCtrl data;
    
    void Awake()
    {
        if (instance == null)
            instance = this;

        ResolutionChanged();
    }

    void Start ()
    {
        SetData();
        Populate();
    }

    void Update ()
    {
        // Only the cached data reference is refreshed each frame; the shown values change only
        // when Populate is called.
        SetData();
    }

    void SetData()
    {
        if (data == null || data != GameCtrl.instance.data)
            data = GameCtrl.instance.data;
    }

    public void ResolutionChanged()
    {
        // Height over width sets the side padding of both groups. Above 1.65 it is 0, above 1.5 it
        // is 100, otherwise 200. For example, 1920 by 1080 gives 1.78 and no padding, while 2048
        // by 1536 gives 1.33 and 200.
        if ((float)Screen.height / (float)Screen.width > 1.65)
        {
            hlg1.padding.left = hlg1.padding.right = hlg2.padding.left = hlg2.padding.right = 0;
        }
        else if ((float)Screen.height / (float)Screen.width > 1.5f)
        {
            hlg1.padding.left = hlg1.padding.right = hlg2.padding.left = hlg2.padding.right = 100;
        }
        else
        {
            hlg1.padding.left = hlg1.padding.right = hlg2.padding.left = hlg2.padding.right = 200;
        }
    }

    public void Populate()
    {
        SetData();

        LevelChosen currentLevel = data.GetLevelByStars();

        // n0 formats with group separators and no decimals, so 12345 becomes 12,345 in an English
        // culture.
        go_level_txt_stars.text = currentLevel.currentStars.ToString("n0") + "/" + currentLevel.maxStars.ToString("n0");
        go_level_txt_level.text = currentLevel.level.ToString();
        go_level_slider.minValue = 0;
        go_level_slider.maxValue = currentLevel.maxStars;
        go_level_slider.value = currentLevel.currentStars;

        go_population_txt.text = data.population.ToString("n0");

        go_goods_txt.text = data.GetGoodsTotal() + "/" + data.goodsCapacity;
        go_goods_slider.minValue = 0;
        go_goods_slider.maxValue = data.goodsCapacity;
        go_goods_slider.value = data.GetGoodsTotal();

        go_crystals_txt.text = data.crystals.ToString("n0");
        go_money_txt.text = data.money.ToString("n0");
        go_passports_txt.text = data.passports.ToString("n0");

        // For example, with unlockAt 5, passports are hidden at level 4 and shown at level 5.
        if (currentLevel.level < buildingSO.unlockAt)
        {
            go_passports.SetActive(false);
        }
        else
        {
            go_passports.SetActive(true);
        }
    }

    public void StarsClicked()
    {
        if (BannerAreaCtrl.instance.devMode)
        {
            // The analytics visit is logged whether or not dev mode adds stars.
            data.UpdateStarsToNextLevel();
        }

        AnalyticsEvent.ScreenVisit("Stars");
    }

    public void PopulationClicked()
    {
        if (BannerAreaCtrl.instance.devMode)
        {
            data.UpdatePopulation(200);
        }
        AnalyticsEvent.ScreenVisit("Population");
    }

    public void GoodsClicked()
    {
        AnalyticsEvent.ScreenVisit("Goods");
    }

    public void CrystalsClicked()
    {
        if (BannerAreaCtrl.instance.devMode)
        {
            data.UpdateCrystals(10);
        }

        ShopPanelCtrl.instance.ShowDiamondsPanel();

        AnalyticsEvent.ScreenVisit("Diamonds");
    }

    public void MoneyClicked()
    {
        if (BannerAreaCtrl.instance.devMode)
        {
            data.UpdateMoney(10);
        }

        ShopPanelCtrl.instance.ShowResourcesPanel();

        AnalyticsEvent.ScreenVisit("Money");
    }

    public void PassportsClicked()
    {
        if (BannerAreaCtrl.instance.devMode)
        {
            data.UpdatePassports(10);
        }

        ShopPanelCtrl.instance.ShowResourcesPanel();

        AnalyticsEvent.ScreenVisit("Passports");
    }

    public void VideoClicked()
    {
        WatchVideoPanel.instance.Show();

        AnalyticsEvent.ScreenVisit("Video");
    }

    public void SettingsClicked()
    {
        SettingsPanelCtrl.instance.Show();

        AnalyticsEvent.ScreenVisit("Settings");

    }
    public void AnimateStorage()
    {
        // The scale is reset and any running tween is killed first, so repeated calls never start
        // a shake from an already distorted scale.
        go_goods.transform.localScale = new Vector3(1f, 1f, 1f);
        go_goods.transform.DOKill();

        // The shake runs for 0.5 s with strength 0.2, vibrato 10 and randomness 25.
        go_goods.transform.DOShakeScale(0.5f, 0.2f, 10, 25.0f);
    }
}
