// Scene parts of the landmark screens (see SceneParts.cs).
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

public static partial class SceneParts
{
    /// <summary>The city hall's collect button: a Button with its ButtonScaleCtrl (LandmarkCityHallBuildingsBottomBarCtrl.cs:112).</summary>
    public static void CityHallCollectButton()
    {
        GameObject _button = ((LandmarkCityHallBuildingsBottomBarCtrl)Player.FindObject(typeof(LandmarkCityHallBuildingsBottomBarCtrl))).btn_collect;
        _button.AddComponent<Button>();
        _button.AddComponent<ButtonScaleCtrl>();
    }

    /// <summary>The museum's achievement list: a ScrollRect on LandmarkAchievementsCtrl and the row
    /// prefab's AchievementCtrl with its parts (LandmarkAchievementsCtrl.cs:163).</summary>
    public static void AchievementRows()
    {
        LandmarkAchievementsCtrl _list = (LandmarkAchievementsCtrl)Player.FindObject(typeof(LandmarkAchievementsCtrl));
        _list.gameObject.AddComponent<ScrollRect>();
        _list.achievementPrefab.transform.SetParent(null);
        Parts(_list.achievementPrefab.AddComponent<AchievementCtrl>());
    }

    /// <summary>The need rows of the airport's delivery bar and of the stadium's build bar: needs_content's
    /// children, each a NeedBuildingPrefab (LandmarkAirportBuildingsBottomBarCtrl.cs:93, LandmarkStadiumBuildingsBottomBarCtrl.cs:108).</summary>
    public static void LandmarkNeedRows()
    {
        NeedRows(((LandmarkAirportBuildingsBottomBarCtrl)Player.FindObject(typeof(LandmarkAirportBuildingsBottomBarCtrl))).needs_content);
        NeedRows(((LandmarkStadiumBuildingsBottomBarCtrl)Player.FindObject(typeof(LandmarkStadiumBuildingsBottomBarCtrl))).needs_content);
    }
}
