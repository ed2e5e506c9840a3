/*
 * Hosts the wheel: a spin starts when the component starts and again on each Show. Hide, called by
 * WheelGameCtrl after the prize, loads the main scene through SceneManagerCtrl.
 */
using UnityEngine;
using Stores;

public class WheelGamePanelCtrl : MonoBehaviour
{
    public static WheelGamePanelCtrl instance;

    public WheelGameCtrl wheelGame;

    #region PreDefaults
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        wheelGame.StartSpin();
    }

    void Update()
    {

    }
    #endregion

    #region PANEL

    public void Show()
    {
        gameObject.SetActive(true);
        Populate();

    }
    public void Hide()
    {
        SceneManagerCtrl.instance.LoadMainScene();
    }

    #endregion

    void Populate()
    {
        wheelGame.StartSpin();
    }


}
