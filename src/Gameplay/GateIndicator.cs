/*
 * Shows an arrow pointing toward an in-map start-wave button. It is hidden while the button
 * reports itself visible and while the button is hidden. Each frame it aims at the button, moves
 * onto it and then clamps onto one of four border lines chosen by the button's PositionLine.
 * Initialize must run before Update, because Update reads the button it stores.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
	public class GateIndicator : MonoBehaviour
	{
		public enum PositionLine
		{
			Top,
			Bottom,
			Left,
			Right
		}

		/// <summary>
		/// Each pair marks the two ends of a border segment. The left or bottom end must have the
		/// smaller coordinate for the clamp to work.
		/// </summary>
		[Header ("Top line")]
		[SerializeField] Transform topLineLeft;
		[SerializeField] Transform topLineRight;

		[Header ("Bottom line")]
		[SerializeField] Transform bottomLineLeft;
		[SerializeField] Transform bottomLineRight;

		[Header ("Left line")]
		[SerializeField] Transform leftLineTop;
		[SerializeField] Transform leftLineBottom;

		[Header ("Right line")]
		[SerializeField] Transform rightLineTop;
		[SerializeField] Transform rightLineBottom;

		[SerializeField] RectTransform arrowTransform;
		[SerializeField] Image levelDifficultyImage;

		[SerializeField] bool useRightAxisForLookAt;

		InMapStartWaveButton inMapStartWaveButton;

		/// <summary>
		/// Starts inactive, and only the button's events turn it on.
		/// </summary>
		public void Initialize (InMapStartWaveButton inMapStartWaveButton)
		{
			this.inMapStartWaveButton = inMapStartWaveButton;
			inMapStartWaveButton.OnHide += InMapStartWaveButton_OnHide;
			inMapStartWaveButton.OnInvisible += InMapStartWaveButton_OnInvisible;
			inMapStartWaveButton.OnVisible += InMapStartWaveButton_OnVisible;
			inMapStartWaveButton.OnShow += InMapStartWaveButton_OnShow;
			levelDifficultyImage.sprite = CanvasController.Instance.GetCurrentLevelDifficultyIcon ();
			levelDifficultyImage.SetNativeSize ();
			gameObject.SetActive (false);
		}

		void InMapStartWaveButton_OnShow (bool visible)
		{
			gameObject.SetActive (!visible);
		}

		void InMapStartWaveButton_OnVisible ()
		{
			gameObject.SetActive (false);
		}

		void InMapStartWaveButton_OnInvisible ()
		{
			// Unity's overloaded equality makes a destroyed indicator that is still subscribed
			// ignore the event.
			if (this != null) {
				gameObject.SetActive (true);
			}
		}

		void InMapStartWaveButton_OnHide ()
		{
			gameObject.SetActive (false);
		}

		public void Update ()
		{
			// The arrow aims from the previous frame's snapped position, before this frame's move
			// and snap.
			LookAtButton ();
			transform.position = inMapStartWaveButton.transform.position;
			SnapToPositionLine ();
		}

		void LookAtButton ()
		{
			// Chooses whether the sprite's right or up axis points at the button.
			if (useRightAxisForLookAt) {
				arrowTransform.right = (inMapStartWaveButton.transform.position - arrowTransform.position);
			} else {
				arrowTransform.up = (inMapStartWaveButton.transform.position - arrowTransform.position);
			}
		}

		/// <summary>
		/// Keeps one coordinate on the chosen line and clamps the other between its ends. For
		/// example, on Top with ends at x -5 and 5, a button at x 12 puts the indicator at x 5.
		/// </summary>
		void SnapToPositionLine ()
		{
			Vector3 position = transform.position;
			switch (inMapStartWaveButton.PositionLine) {
			case PositionLine.Top:
				position.y = topLineLeft.position.y;
				position.x = Mathf.Clamp (position.x, topLineLeft.position.x, topLineRight.position.x);
				break;
			case PositionLine.Bottom:
				position.y = bottomLineLeft.position.y;
				position.x = Mathf.Clamp (position.x, bottomLineLeft.position.x, bottomLineRight.position.x);
				break;
			case PositionLine.Left:
				position.x = leftLineTop.position.x;
				position.y = Mathf.Clamp (position.y, leftLineBottom.position.y, leftLineTop.position.y);
				break;
			case PositionLine.Right:
				position.x = rightLineBottom.position.x;
				position.y = Mathf.Clamp (position.y, rightLineBottom.position.y, rightLineTop.position.y);
				break;
			default:
				break;
			}

			transform.position = position;
		}
	}
}
