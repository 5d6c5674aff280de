/*
 * Flies a bird along a DOTween path at a fixed speed after a random delay, keeping its shadow at a
 * constant offset.
 */
using DG.Tweening;
using UnityEngine;

namespace Gameplay
{
	public class EagleController : MonoBehaviour
	{

		[SerializeField] private float speed = 1f;

		[SerializeField] private DOTweenPath path;

		[SerializeField] private GameObject shadow;

		[SerializeField] private float minStartTime;
		[SerializeField] private float maxStartTime;

		private Vector3 shadowOffset;

		void Start ()
		{
			shadowOffset = shadow.transform.position - transform.position;
			// The duration is path length divided by speed; for example, a 20-unit path at speed 2
			// takes 10 seconds.
			var duration = path.tween.PathLength() / speed;
			transform.DOPath(path.wps.ToArray(), duration, PathType.CatmullRom, PathMode.TopDown2D, 10).SetLookAt(0).SetDelay(Random.Range(minStartTime, maxStartTime));
			// Both objects are unparented, so later moves of the parent no longer shift the bird
			// or its shadow.
			transform.SetParent(null);
			shadow.transform.SetParent(null);
		}
		
		void Update ()
		{
			UpdateShadow();
		}

		void UpdateShadow()
		{
			shadow.transform.position = transform.position + shadowOffset;
		}
	}
}
