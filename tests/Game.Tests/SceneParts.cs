// What a scene file would hold and the placeholder scene lacks, added by a test's sceneParts before
// Awake: each helper is named after what it stands for.
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

public static partial class SceneParts
{
    /// <summary>SoundsCtrl's four AudioSources: main clip, button, good collect, star collect.</summary>
    public static void SoundSources()
    {
        GameObject _sounds = Player.FindObject(typeof(SoundsCtrl)).gameObject;
        for (int i = 0; i < 4; i++) {
            _sounds.AddComponent<AudioSource>().clip = new AudioClip();
        }
    }

    /// <summary>The left bar's buttons: buttonsGO's children, each with a "checkmark" child.</summary>
    public static void LeftBarButtons()
    {
        LeftBarCtrl _leftBar = (LeftBarCtrl)Player.FindObject(typeof(LeftBarCtrl));
        for (int i = 0; i < 6; i++) {
            GameObject _button = new GameObject("button" + i);
            _button.transform.SetParent(_leftBar.buttonsGO.transform, false);
            new GameObject("checkmark").transform.SetParent(_button.transform, false);
        }
    }

    /// <summary>The scripts of FlyingObjectsCtrl's good, crystal, money, star and population prefabs (FlyingObjectsCtrl.cs:75-128).</summary>
    public static void FlyingRewards()
    {
        FlyingObjectsCtrl _flying = (FlyingObjectsCtrl)Player.FindObject(typeof(FlyingObjectsCtrl));
        Parts(_flying.goodPrefab.AddComponent<GoodToStorageCtrl>());
        Parts(_flying.crystalPrefab.AddComponent<CrystalToStorageCtrl>());
        Parts(_flying.moneyPrefab.AddComponent<MoneyToStorageCtrl>());
        Parts(_flying.starPrefab.AddComponent<StarToStorageCtrl>());
        Parts(_flying.populationPrefab.AddComponent<PopulationToStorageCtrl>());
    }

    /// <summary>A prefab's own objects: each unset GameObject or Component field becomes a child named
    /// after it; a GameObject child carries an Image, as the tiles' img and btn_details are read for it.</summary>
    static void Parts(Component _script)
    {
        foreach (FieldInfo _field in _script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
            bool _isObject = _field.FieldType == typeof(GameObject);
            if (_field.GetValue(_script) != null || !(_isObject || typeof(Component).IsAssignableFrom(_field.FieldType))) {
                continue;
            }
            GameObject _child = NewChild(_script.gameObject, _field.Name);
            _field.SetValue(_script, _isObject ? (object)_child : _child.AddComponent(_field.FieldType));
            if (_isObject) {
                _child.AddComponent<Image>();
            }
        }
    }

    static GameObject NewChild(GameObject _parent, string _name)
    {
        GameObject _child = new GameObject(_name);
        _child.transform.SetParent(_parent.transform, false);
        return _child;
    }
}
