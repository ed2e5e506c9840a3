using System.Collections;
using UnityEngine;

/// <summary>
/// Cover shown over the game while it starts. GameCtrl.Start shows it; one frame later, when every
/// object has run its Start, it hands over to GameCtrl.Init and goes away.
/// </summary>
public class GameOverlayCtrl : MonoBehaviour
{
    public static GameOverlayCtrl instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        StartCoroutine(InitGameCoroutine());
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The session starts once, after the first frame, so the panels it wakes have finished their
    /// own Start.
    /// </summary>
    IEnumerator InitGameCoroutine()
    {
        yield return null;
        GameCtrl.instance.Init();
        Hide();
    }
}
