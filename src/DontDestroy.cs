using UnityEngine;

public class DontDestroy : MonoBehaviour
{
    /// <summary>
    /// Only the tagged "music" objects are counted, so the player prefab must carry that tag for
    /// the duplicate check to see it.
    /// </summary>
    private void Awake()
    {
        // Check the number of Music Players in the scene
        if (GameObject.FindGameObjectsWithTag("music").Length > 1)
        {
            // remove the music if there's more than 1
            Destroy(gameObject);
        }

        // Avoid music cut out when changing scenes
        DontDestroyOnLoad(gameObject);        
    }
}
