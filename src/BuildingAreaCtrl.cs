/*
 * UI tile for one building area. It stays hidden from Awake until Populate assigns its sprite and
 * ribbon state and runs a one-frame fade-in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BuildingAreaCtrl : MonoBehaviour
{
    public Sprite sprite_crane;
    public GameObject img_lock;
    public GameObject reveal_light;
    public Image image;
    public GameObject ribbon;

    private float level;
    private string status;
    private bool revealed;

    void Awake()
    {
        gameObject.SetActive(false);
    }

    void Update()
    {
    }

    public void Populate(Sprite _sprite, float _level, bool _revealed)
    {
        revealed = _revealed;
        level = _level;

        gameObject.SetActive(true);

        // Level 0 shows the crane sprite with no ribbon. Any other level shows the given sprite,
        // with the ribbon and light on while the area is not yet revealed.
        if (level == 0)
        {
            image.sprite = sprite_crane;

            SetRibbonVisibility(false);
        } else
        {
            SetRibbonVisibility(!revealed);

            image.sprite = _sprite;
        }

        // Coroutines only start on active objects. Setting alpha to 0 now and to 1 after the end
        // of the frame hides the tile for one frame; this needs a CanvasGroup on this object.
        if (gameObject.activeInHierarchy)
        {
            gameObject.GetComponent<CanvasGroup>().alpha = 0;

            StartCoroutine(FadeInCanvasGroup());
        }
    }

    IEnumerator FadeInCanvasGroup()
    {
        yield return new WaitForEndOfFrame();

        gameObject.GetComponent<CanvasGroup>().alpha = 1;
    }

    public void SetRibbonVisibility(bool value)
    {
        ribbon.SetActive(value);
        reveal_light.SetActive(value);
    }

    public void ShowLock(bool value)
    {
        img_lock.SetActive(value);
    }
}
