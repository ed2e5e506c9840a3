/*
 * Flies a reward icon into place with chained tweens, each stage started from the previous tween's
 * OnComplete. The icon first moves to a random point near the origin while doubling its scale.
 * After a 0.1 s delay it moves to the target. ScaleDown then sets TimerCtrl's video reward timer
 * to 300, shrinks the icon and destroys it.
 */
using UnityEngine;
using DG.Tweening;

public class VideoToStorageCtrl : MonoBehaviour
{
    public GameObject particles;
    public bool useStarParticles;

    GoodSO good;

    public float time = 1;
    public Ease ease1 = Ease.OutSine;
    public Ease ease2 = Ease.InBack;
    Vector2 pos;
    Vector2 targetFinalPosition;


    void Start()
    {
    }

    void Update()
    {

    }

    public void Init(Vector2 _pos, Vector2 _finalPosition)
    {
        pos = _pos;
        // A (0,0) start means a random spot; integer Random.Range excludes the maximum, so x falls
        // in -200..199 and y in -200..-1.
        if (pos.x == 0 && pos.y == 0)
        {
            pos.x = UnityEngine.Random.Range(-200, 200);
            pos.y = UnityEngine.Random.Range(-200, 0);
        }
        transform.position = pos;
        gameObject.SetActive(true);

        particles.SetActive(useStarParticles);

        targetFinalPosition = _finalPosition;
        MoveToRandomCenter();
    }

    void MoveToRandomCenter()
    {
        pos.x = UnityEngine.Random.Range(-100, 100);
        pos.y = UnityEngine.Random.Range(-100, 100);
        transform.DOMove(pos, time / 2).SetEase(ease1).OnComplete(MoveToFinalPosition);
        transform.DOScale(2, time / 2).SetEase(ease1);
    }

    void MoveToFinalPosition()
    {
        transform.DOMove(targetFinalPosition, time).SetDelay(0.1f).SetEase(ease2).OnComplete(ScaleDown);
    }
    void ScaleDown()
    {
        TimerCtrl.instance.SetTimeForNewVideoReward(300);
        TimerCtrl.instance.DoUpdate();
        transform.DOScale(0, time/2).SetEase(ease2).OnComplete(Destroy);
    }
    /// <summary>
    /// Calls the Object.Destroy overload with a 0.1 s delay, not this method.
    /// </summary>
    void Destroy()
    {
        Destroy(gameObject, 0.1f);
    }
}
