using DG.Tweening;
using UnityEngine;

/// <summary>
/// Flying crystal pickup. It grows toward a random point near the centre, flies to the crystal
/// counter while shrinking back, then destroys itself.
/// </summary>
public class CrystalToStorageCtrl : MonoBehaviour {

    public float time = 1f;
    public Ease ease1 = Ease.OutSine;
    public Ease ease2 = Ease.InBack;
    public GameObject particles;
    public bool useStarParticles;

    private Vector2 pos;
    private Vector2 targetFinalPosition;

    /// <summary>
    /// A zero start position counts as none given and is replaced by a random point with x in
    /// -200..200 and y in -200..0.
    /// </summary>
    public void Init(Vector2 _pos, Vector2 _finalPosition) {
        pos = _pos;

        if (pos.x == 0 && pos.y == 0)
        {
            pos.x = Random.Range(-200, 200);
            pos.y = Random.Range(-200, 0);
        }

        transform.position = pos;

        gameObject.SetActive(true);

        particles.SetActive(useStarParticles);

        targetFinalPosition = _finalPosition;

        MoveToRandomCenter();
    }

    void MoveToRandomCenter() {
        pos.x = Random.Range(-100, 100);
        pos.y = Random.Range(-100, 100);

        transform.DOMove(pos, time / 2f).SetEase(ease1).OnComplete(MoveToFinalPosition);
        transform.DOScale(2f, time / 2f).SetEase(ease1);
    }

    void MoveToFinalPosition() {
        transform.DOMove(targetFinalPosition, time)
            .SetDelay(0.1f)
            .SetEase(ease2)
            .OnComplete(ScaleDown);
    }

    void ScaleDown() {
        transform.DOScale(0f, time / 2f).SetEase(ease2).OnComplete(Destroy);
    }

    /// <summary>
    /// The short delay lets the final scale tween finish before the object is removed.
    /// </summary>
    void Destroy() {
        Destroy(gameObject, 0.1f);
    }
}
