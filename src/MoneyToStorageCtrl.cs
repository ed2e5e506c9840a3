/*
 * Animates a collected item from a start point to a target position with DOTween, then destroys
 * its GameObject. Init places the item, shows it and toggles the star particles, then starts a
 * chain. The item moves to a random point near the origin while growing to scale 2, waits briefly,
 * flies to the target, shrinks to zero and is destroyed 0.1 seconds later. Each step starts the
 * next one from its OnComplete callback.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MoneyToStorageCtrl : MonoBehaviour {

    public float time = 1f;
    public Ease ease1 = Ease.OutSine;
    public Ease ease2 = Ease.InBack;
    public GameObject particles;
    public bool useStarParticles;

    private GoodSO good;
    private Vector2 pos;
    
    private Vector2 targetFinalPosition;
    void Start() {}

    // Update is called once per frame
    void Update() {}

    public void Init(Vector2 _pos, Vector2 _finalPosition) {

        pos = _pos;

        // A start of exactly (0,0) is replaced by a random point with x in -200..200 and y in
        // -200..0.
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


        // Both tweens take half of time. Only the move's completion continues the chain.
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

    void Destroy() {
        // This parameterless method exists to fit OnComplete. The two-argument call inside it
        // resolves to Unity's Object.Destroy.
        Destroy(gameObject, 0.1f);
    }



}
