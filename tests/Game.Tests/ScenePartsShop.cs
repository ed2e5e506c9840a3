// Scene parts of the shop, ads, social and developer tools (see SceneParts.cs).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

public static partial class SceneParts
{
    /// <summary>True while scene 0 is built for the first time in a test (not when a mini-game returns to it).</summary>
    public static bool MainSceneFirstBuilt { get { return SceneManager.GetActiveScene().buildIndex == 0 && GameCtrl.instance == null; } }

    /// <summary>
    /// Purchaser's storeItems, the store's product ids (Purchaser.cs:52). The store stays set up in
    /// Purchaser's statics; a fresh app sets it up anew, so they are cleared as an app start would have them.
    /// </summary>
    public static void StoreItems()
    {
        Purchaser _purchaser = (Purchaser)Player.FindObject(typeof(Purchaser));
        _purchaser.storeItems = new List<string> { "diamonds_1", "diamonds_25", "diamonds_225", "diamonds_550", "diamonds_1500", "diamonds_3500" };
        typeof(Purchaser).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(Purchaser).GetField("m_StoreExtensionProvider", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }
}
