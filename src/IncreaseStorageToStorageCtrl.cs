/*
 * Floats a text from (0,-200) up to (0,200) over time seconds, then fades it out in Update and
 * destroys it.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

public class IncreaseStorageToStorageCtrl : MonoBehaviour
{
    public float time = 1f;
    public Ease ease1 = Ease.OutSine;

    private Vector2 pos;
    private Vector2 targetFinalPosition;

    public TMP_Text txt;

    private bool fadeOut;

    void Start()
    {
    }


    void Update()
    {
        if (fadeOut)
        {
            // Alpha drops 0.07 per frame, so full opacity reaches zero after 15 frames (1 - 15 ×
            // 0.07 = -0.05).
            txt.alpha -= 0.07f;

            if (txt.alpha <= 0f)
            {
                Destroy();
            }
        }
    }

    public void Init()
    {
        pos = new Vector2(0, -200);
        transform.position = pos;
        pos = new Vector2(0, 200);
        transform.DOMove(pos, time).SetEase(ease1).OnComplete(FadeOut);
    }

    void FadeOut()
    {
        fadeOut = true;
    }

    void Destroy()
    {
        GameObject.Destroy(gameObject, 0.1f);
    }
}
