/*
 * Animates a star flying to the storage with DOTween. It starts at the given position, or at a
 * random one (x from -200 to 199, y from -200 to -1) when given (0,0). It moves to a random point
 * within about 100 of the origin in time/2, then after 0.1 s to the target in time, shrinks to 0
 * in time/2, and is destroyed 0.1 s later; with time 1 that is about 2.2 s.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StarToStorageCtrl : MonoBehaviour {
	public GameObject particles;
	public bool useStarParticles = false;
	public float time = 1.0f;
	public Ease ease1 = Ease.OutSine;
    public Ease ease2 = Ease.InBack;
	private Vector2 pos;
	private Vector2 targetFinalPosition;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Init(Vector2 _pos, Vector2 _finalPosition){
		pos = _pos;
		if(pos.x == 0 && pos.y == 0){
			pos.x = UnityEngine.Random.Range(-200, 200);
			pos.y = UnityEngine.Random.Range(-200, 0);
		}
		transform.position = pos;
		gameObject.SetActive(true);
		particles.SetActive(useStarParticles);
		targetFinalPosition = _finalPosition;

		MoveToRandomCenter();
	}

	private void MoveToRandomCenter(){
		pos.x = UnityEngine.Random.Range(-100, 100);
		pos.y = UnityEngine.Random.Range(-100, 100);
		transform.DOMove(pos, time/2.0f).SetEase(ease1).OnComplete(MoveToFinalPosition);
	}
	
	private void MoveToFinalPosition(){
		transform.DOMove(targetFinalPosition, time).SetDelay(0.1f).SetEase(ease2).OnComplete(ScaleDown);
	}

	private void ScaleDown(){
		transform.DOScale(0.0f, time/2.0f).SetEase(ease2).OnComplete(Destroy);
	}

	/// <summary>
	/// Calls the delayed Object.Destroy overload, not itself.
	/// </summary>
	private void Destroy(){
		Destroy(this.gameObject, 0.1f);
	}
}
