using UnityEngine;
using UnityEngine.SceneManagement;
using Facebook.Unity;

/// <summary>
/// The first instance persists across scene loads. Nothing clears instance, so it always refers
/// to the surviving object.
/// </summary>
public class MainGameCtrl : MonoBehaviour
{
    public static MainGameCtrl instance;
    public GameObject canvas;

    void Awake () {
        if (instance == null)
        {
            //if not, set instance to this
            instance = this;
            
            //Sets this to not be destroyed when reloading scene
            DontDestroyOnLoad(gameObject);
        }
        //If instance already exists:
        else
        { 
            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance.
            Destroy(gameObject);    
        }
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void OnSceneLoaded (Scene scene, LoadSceneMode mode)
    {
    }
}
