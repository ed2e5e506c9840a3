// The build list: the scenes of the game with the root MonoBehaviour types of each, as the Unity project's
// build settings and scene files would hold them. Tests fill it the same way.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;

public static class Scenes
{
    /// <summary>Types that only the mini-game scenes hold.</summary>
    static readonly Type[] miniGameTypes = { };

    public static void Fill()
    {
        Player.AddScene(0, "Main", MainSceneRoots());
    }

    /// <summary>
    /// The main scene holds one object of every controller that keeps a static instance of itself;
    /// the objects those refer to are made by the loader on first need.
    /// </summary>
    static Type[] MainSceneRoots()
    {
        return typeof(GameCtrl).Assembly.GetTypes()
            .Where(t => typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !miniGameTypes.Contains(t) && t.Namespace == null)
            .Where(t => t.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static)
                .Any(f => f.FieldType == t && (f.Name == "instance" || f.Name == "Instance")))
            .OrderBy(t => t == typeof(GameCtrl) ? 0 : 1).ThenBy(t => t.Name)
            .ToArray();
    }
}
