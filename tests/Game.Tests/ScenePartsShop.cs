// Scene parts of the shop, ads, social and developer tools (see SceneParts.cs).
using UnityEngine.SceneManagement;

public static partial class SceneParts
{
    /// <summary>True while scene 0 is built for the first time in a test (not when a mini-game returns to it).</summary>
    public static bool MainSceneFirstBuilt { get { return SceneManager.GetActiveScene().buildIndex == 0 && GameCtrl.instance == null; } }
}
