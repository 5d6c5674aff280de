/*
 * Slides the weapon-choice panel between bottomPos and a spot 2.5 units below it, driven by
 * MouseClickController's events. A tap toggles the panel unless GameData shows that the tap was
 * already taken by a button, tower, diamond, popup or weapon selection. A press while a special
 * weapon is selected starts moving that weapon and hides the panel, and a release resets the
 * MovingWeapon status to None.
 */
using UnityEngine;
using DG.Tweening;
using Gameplay;
using Parameter;

namespace Gameplay
{
	public class GroupChooseController : SingletonMonoBehaviour<GroupChooseController> 
	{
		[SerializeField] private Transform bottomPos;
	    
	    /// <summary>
	    /// isAction is true while a slide tween runs, and Show and Hide ignore calls until the
	    /// tween's OnComplete clears it.
	    /// </summary>
	    [HideInInspector] public bool isAction = false;
		private Vector3 hidePos;
		private Vector3 showPos;
		/// <summary>
		/// isIn is true while the panel sits at the shown spot; it starts true, so the first switch
		/// hides the panel.
		/// </summary>
		[HideInInspector] public bool isIn = true;
	    public bool available = true;
		public void Start() 
		{
			SingletonMonoBehaviour<MouseClickController>.Instance.onMouseClickEvent += InstanceOnMouseClickEvent;
			SingletonMonoBehaviour<MouseClickController>.Instance.onMouseDownEvent += InstanceOnMouseDownEvent;
			SingletonMonoBehaviour<MouseClickController>.Instance.onMouseUpEvent += InstanceOnMouseUpEvent;
		}

		private void InstanceOnMouseDownEvent()
		{
			OnMouseWeaponDown();
		}

		private void InstanceOnMouseClickEvent()
		{
			SwitchChooseWeaponGroup();
		}

		private void InstanceOnMouseUpEvent()
		{
			OnMouseWeaponUp();
		}

		private void OnMouseWeaponUp()
		{
			if (GameData.Instance.mouseWeaponStatus == MouseWeaponStatus.MovingWeapon)
			{
				GameData.Instance.mouseWeaponStatus = MouseWeaponStatus.None;
			}
		}


		private void OnMouseWeaponDown()
		{
			if (GameData.Instance.IsMovingSpecialWeapon)
			{
				// MovingWeapon runs after a delay of one frame's length and acts only if the
				// status is SelectedWeapon by then.
				CustomInvoke(MovingWeapon, Time.deltaTime);
			}
		}
		

		private void MovingWeapon()
		{
			if (GameData.Instance.mouseWeaponStatus == MouseWeaponStatus.SelectedWeapon)
			{
				GameData.Instance.mouseWeaponStatus = MouseWeaponStatus.MovingWeapon;
				SingletonMonoBehaviour<SpecialWeaponsMananger>.Instance.EnableMoving();
				Hide();
			}
		}

		private void SwitchChooseWeaponGroup()
		{
	        // tapUnclaimed stays true only if nothing else claimed this tap; the tower and diamond
	        // flags are cleared as they are read, so each one blocks a single tap.
	        bool tapUnclaimed = true;
			if (GameData.Instance.isTouchButton)
			{
				// Unlike the tower and diamond flags, the button flag is cleared two frame-lengths
				// later rather than at once.
				CustomInvoke(ResetTouchButtonFlag, 2 * Time.deltaTime);
				tapUnclaimed = false;
			}
	        if (GameData.Instance.isTouchTower)
	        {
	            GameData.Instance.isTouchTower = false;
	            tapUnclaimed = false;
	        }
	        if (GameData.Instance.isAPopupOpen)
	        {
	            tapUnclaimed = false;
	        }

	        if (GameData.Instance.isTouchDiamond)
	        {
	            GameData.Instance.isTouchDiamond = false;
	            tapUnclaimed = false;
	        }

	        if (GameData.Instance.mouseWeaponStatus == MouseWeaponStatus.SelectedWeapon)
	        {
	            tapUnclaimed = false;
	        }

	        // A cancelled selection uses up this one tap and returns the status to None, so the
	        // next tap can toggle again.
	        if (GameData.Instance.mouseWeaponStatus == MouseWeaponStatus.CancelSelectWeapon)
	        {
	            GameData.Instance.mouseWeaponStatus = MouseWeaponStatus.None;
	            tapUnclaimed = false;
	        }

	        if (available && tapUnclaimed)
			{
			    Switch();
			}
		}

		void ResetTouchButtonFlag()
		{
			GameData.Instance.isTouchButton = false;
		}

	    public void SetChooseWeapon(bool canChoose)
	    {
	        available = canChoose;
	    }
	    
		public void Show()
		{
			// The target is read from bottomPos on every call, so moving that marker also moves
			// where the panel slides to.
			showPos = new Vector3(bottomPos.transform.position.x,bottomPos.transform.position.y, bottomPos.transform.position.z);
			if (!isIn && !isAction)
			{
				isAction = true;
	            DoShow();
			}
		}

	    public void DoShow()
	    {
	        // DOKill stops any running tween on this transform first; SetUpdate(true) makes the
	        // slide run on unscaled time, so it still plays when Time.timeScale is 0.
	        transform.DOKill();
	        transform.DOMove(showPos, 0.5f).SetEase(Ease.OutCirc).SetUpdate(true).OnComplete(OnMoveInComplete);
	    }

		public void Hide()
		{
			// The hidden spot is 2.5 world units below bottomPos; for example, a bottomPos y of
			// 1.0 gives a y of -1.5.
			hidePos = new Vector3(bottomPos.transform.position.x,bottomPos.transform.position.y - 2.5f, bottomPos.transform.position.z);
			if (isIn && !isAction)
			{
				isAction = true;
	            DoHide();
	        }
		}

	    public void DoHide()
	    {
	        transform.DOKill();
	        transform.DOMove(hidePos, 0.3f).SetEase(Ease.InCirc).SetUpdate(true).OnComplete(OnMoveOutComplete);
	    }

		public void Switch()
		{
		    // Once the game is over, taps no longer toggle the panel, though Show and Hide can
		    // still be called directly.
		    if (GameData.Instance.IsGameOver)
		    {
		        return;
		    }
			if (isIn)
			{
				Hide();
			}
			else
			{
				Show();
			}
		}

	    public void OnMoveInComplete()
	    {
	        isIn = true;
	        isAction = false;
	    }

	    public void OnMoveOutComplete()
	    {
	        isIn = false;
	        isAction = false;
	    }
	}
}
