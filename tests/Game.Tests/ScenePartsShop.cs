// Scene parts of the shop, ads, social and developer tools (see SceneParts.cs).
using System;
using System.Reflection;
using UnityEngine.SceneManagement;

public static partial class SceneParts
{
    /// <summary>True while scene 0 is built for the first time in a test (not when a mini-game returns to it).</summary>
    public static bool MainSceneFirstBuilt { get { return SceneManager.GetActiveScene().buildIndex == 0 && GameCtrl.instance == null; } }

    /// <summary>
    /// The store stays set up in Purchaser's statics from an earlier test's game; a fresh app sets it up
    /// anew, so they are cleared as an app start would have them.
    /// </summary>
    public static void FreshStore()
    {
        typeof(Purchaser).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(Purchaser).GetField("m_StoreExtensionProvider", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }
}
