/*
 * Flies a spawned object from a start point to a random spot near the origin. After 0.1 s it moves
 * to the final position, then shrinks to zero and destroys itself. Its scale is left unchanged
 * until that last shrink. With time 1 the sequence takes about 2.2 seconds.
 */
using UnityEngine;
using DG.Tweening;

public class PopulationToStorageCtrl : MonoBehaviour
{
    public GameObject particles;
    public float time = 1;
    public bool useStarParticles = false;
    public Ease ease1 = Ease.OutSine;
    public Ease ease2 = Ease.InBack;

    private GoodSO good;
    private Vector2 pos;
    private Vector2 targetFinalPosition;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Init(Vector2 _pos, Vector2 _finalPosition)
    {
        pos = _pos;            

        // A start of (0,0) means no position was given. Integer Random.Range excludes its maximum,
        // so the random start has x in -200..199 and y in -200..-1.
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

    /// <summary>
    /// The midpoint's x and y are each drawn from -100..99, in world space.
    /// </summary>
    private void MoveToRandomCenter()
    {
        pos.x = Random.Range(-100, 100);
        pos.y = Random.Range(-100, 100);
        transform
            .DOMove(pos, time/2, false)
            .SetEase(ease1)
            .OnComplete(MoveToFinalPosition);        
    }

    private void MoveToFinalPosition()
    {
        transform
            .DOMove(targetFinalPosition, time, false)
            .SetDelay(0.1f)
            .SetEase(ease2)
            .OnComplete(ScaleDown);        
    }

    private void ScaleDown()
    {
        transform
            .DOScale(0, time/2)
            .SetEase(ease2)
            .OnComplete(Destroy);        
    }

    /// <summary>
    /// The inner call resolves to Object.Destroy(Object, float) and removes the object 0.1 s later.
    /// </summary>
    private void Destroy()
    {
        Destroy(gameObject, 0.1f);
    }
}
