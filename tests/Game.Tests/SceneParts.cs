// What a scene file would hold and the placeholder scene lacks, added before Awake (see DESIGN.md, Tests):
// each helper is named after what it stands for.
using UnityEngine;
using UnityEngine.StandIn;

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
}
