/*
 * Animates a good's sprite flying into storage and then removes it. Init places the object and
 * starts a chain of DOTween steps, each started from the previous step's OnComplete. The chain
 * first moves the sprite to a random point near the origin while scaling it to 2, then moves it to
 * the target, then scales it to 0, then destroys it.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class GoodToStorageCtrl : MonoBehaviour
{
    public float time = 1f;
    public Ease ease1 = Ease.OutSine;
    public Ease ease2 = Ease.InBack;

    public GameObject particles;
    public bool useStarParticles;

    private GoodSO good;
    public Image image;
    private Vector2 pos;
    private Vector2 targetFinalPosition;

    void Start()
    {
    }

    void Update()
    {
    }

    public void Init(GoodSO _good, Vector2 _pos, Vector2 _finalPosition)
    {
        pos = _pos;
        // A position of exactly (0,0) counts as unset and is replaced by a random start; the int
        // overload of Random.Range excludes its max, so x falls in -100..99 and y in -100..-1.
        if (pos.x == 0 && pos.y == 0)
        {
            pos.x = Random.Range(-100, 100);
            pos.y = Random.Range(-100, 0);
        }

        transform.position = pos;
        gameObject.SetActive(true);
        particles.SetActive(useStarParticles);
        good = _good;
        image.sprite = good.sprite;
        image.SetNativeSize();
        targetFinalPosition = _finalPosition;
        MoveToRandomCenter();
    }

    void MoveToRandomCenter()
    {
        pos.x = Random.Range(-100, 100);
        pos.y = Random.Range(-100, 100);
        // This leg and the scale-up each take half of time. With time 1 the whole chain takes 0.5
        // + 0.1 delay + 1 + 0.5 = 2.1 s, plus 0.1 s before the object is destroyed.
        transform.DOMove(pos, time / 2f).SetEase(ease1).OnComplete(MoveToFinalPosition);
        transform.DOScale(2, time / 2f).SetEase(ease1);
    }

    void MoveToFinalPosition()
    {
        transform.DOMove(targetFinalPosition, time).SetDelay(0.1f).SetEase(ease2).OnComplete(ScaleDown);
    }

    void ScaleDown()
    {
        transform.DOScale(0, time / 2f).SetEase(ease2).OnComplete(Destroy);
    }

    void Destroy()
    {
        GameObject.Destroy(gameObject, 0.1f);
    }
}
