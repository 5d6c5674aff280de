/*
 * Stretches the arrow vertically to 2.5 and back forever, 0.75 seconds each way.
 */
using UnityEngine;
using DG.Tweening;

public class ArrowAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
        transform.DOScaleY(2.5f, 0.75f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutQuad);
	}
	
}
