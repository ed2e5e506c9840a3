// Scene parts of the industry, residency and services sections: building tiles, need rows of the
// initiative titles.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

public static partial class SceneParts
{
    /// <summary>Industry tiles: IndustryBuildingsPanel.buildingsGO's children (IndustryBuildingsPanel.cs:65).</summary>
    public static void IndustryTiles(int _count)
    {
        Tiles<IndustryBuildingCtrl>(((IndustryBuildingsPanel)Player.FindObject(typeof(IndustryBuildingsPanel))).buildingsGO, _count);
    }

    /// <summary>Residence tiles: ResidencyBuildingsPanel.buildingsGO's children.</summary>
    public static void ResidencyTiles(int _count)
    {
        Tiles<ResidencyBuildingCtrl>(((ResidencyBuildingsPanel)Player.FindObject(typeof(ResidencyBuildingsPanel))).buildingsGO, _count);
    }

    /// <summary>Service cards: ServicesBuildingsPanel.buildingsGO's children (ServicesBuildingsPanel.cs:47).</summary>
    public static void ServicesTiles(int _count)
    {
        Tiles<ServicesBuildingCtrl>(((ServicesBuildingsPanel)Player.FindObject(typeof(ServicesBuildingsPanel))).buildingsGO, _count);
    }

    /// <summary>Need rows of the industry title: needs_content's children (IndustryBuildingsTitleCtrl.cs:217).</summary>
    public static void IndustryNeedRows()
    {
        NeedRows(((IndustryBuildingsTitleCtrl)Player.FindObject(typeof(IndustryBuildingsTitleCtrl))).needs_content);
    }

    /// <summary>Need rows of the services title: needs_content's children (ServicesBuildingsTitleCtrl.cs:135).</summary>
    public static void ServicesNeedRows()
    {
        NeedRows(((ServicesBuildingsTitleCtrl)Player.FindObject(typeof(ServicesBuildingsTitleCtrl))).needs_content);
    }

    static void NeedRows(GameObject _content)
    {
        for (int i = 0; i < 3; i++) {
            GameObject _row = new GameObject("need" + i);
            _row.transform.SetParent(_content.transform, false);
            Parts(_row.AddComponent<NeedBuildingPrefab>());
        }
    }

    /// <summary>Tiles as the tile prefab holds them: the script, its parts, and three service badges.</summary>
    static void Tiles<T>(GameObject _container, int _count) where T : Component
    {
        for (int i = 0; i < _count; i++) {
            GameObject _tile = new GameObject("building" + i);
            _tile.transform.SetParent(_container.transform, false);
            T _script = _tile.AddComponent<T>();
            Parts(_script);
            FieldInfo _badges = typeof(T).GetField("badges");
            if (_badges != null) {
                List<BadgeCtrl> _list = new List<BadgeCtrl>();
                for (int j = 0; j < 3; j++) {
                    GameObject _badge = new GameObject("badge" + j);
                    _badge.transform.SetParent(_tile.transform, false);
                    _list.Add(_badge.AddComponent<BadgeCtrl>());
                }
                _badges.SetValue(_script, _list);
            }
        }
    }
}
