/*
 * Holds the special weapon chosen for a level. OnSelected reparents the weapon icon and cooldown
 * label here and tweens them in, then shows the selected image and notifies the source button.
 * Clicking while selected runs Leave, which tweens the icon back, destroys the label and disables
 * the start button.
 */
using UnityEngine;
using DG.Tweening;
using Gameplay;
using Middle;

namespace WorldMap
{
	public class SpecialWeaponSelectedButtonController : ButtonController 
	{
		private Transform weaponIcon;
		private Transform cooldownTime;
		private Transform weaponParrent;
		private bool selected;

		[SerializeField] GameObject selectedImage;
		[SerializeField] GameObject nonSelectedImage;
    		/// <summary>
    		/// -1 means no weapon, and RefreshWeaponCoolDownTime skips while it is negative.
    		/// </summary>
    		public int idWeaponSelected = -1;

		Vector3 iconLocalPos = new Vector3(0,15,0);
		Vector3 iconScale = Vector3.one;
		Vector3 cooldownTimeLocalPos = new Vector3(0,-35,0);
		Vector3 cooldownTimeScale = Vector3.one;


		float deltaTime = 0.2f;

		private void Start()
		{
			// Overrides the field initializer, so icons land at 80% size.
			iconScale = Vector3.one*0.8f;
		}

		public void OnEnable()
		{
			RefreshWeaponCoolDownTime();
		}
		
		public override void OnClick()


		{
			base.OnClick();
			if (selected) {
				Leave();
			}
		}
		
		public void OnSelected (Transform weaponIcon, Transform cooldownTime, Transform weaponParrent, int idWeaponSelected)
		{
			this.weaponIcon = weaponIcon;
			this.cooldownTime = cooldownTime;
			this.weaponParrent = weaponParrent;
            this.idWeaponSelected = idWeaponSelected;

			Get();
			selected = true;
			// Reads the cached fullSlot flag, which is only recomputed by the group's FullSlot.
			if (SingletonMonoBehaviour<MapLevelGroupManager>.Instance.towerSlectedGroupController.fullSlot) {
				SingletonMonoBehaviour<UIRootController>.Instance.mapLevelPopupController.EnableStartButton(true);
			} else {
				SingletonMonoBehaviour<UIRootController>.Instance.mapLevelPopupController.EnableStartButton(false);
			}
			
		}
		
		void Get()
		{
			weaponIcon.parent = transform;
			weaponIcon.DOKill();
			
			weaponIcon.DOScale(iconScale, deltaTime);
			weaponIcon.DOLocalMove(iconLocalPos, deltaTime);
			
			cooldownTime.parent = transform;
			cooldownTime.DOKill();
			
			cooldownTime.DOScale(cooldownTimeScale, deltaTime);
			// Only the cooldown tween's end triggers OnSelectedComplete. Both tweens share
			// deltaTime, so they finish together.
			cooldownTime.DOLocalMove(cooldownTimeLocalPos, deltaTime).OnComplete(OnSelectedComplete);

		}
		
		public float Leave()
		{
			selected = false;
			weaponIcon.DOKill();
			weaponIcon.DOMove(weaponParrent.transform.position, deltaTime).OnComplete(OnMoveParrentComplete);
			
			// The label is destroyed at once, while the icon is destroyed only after its return
			// tween ends.
			Destroy(cooldownTime.gameObject);

			SingletonMonoBehaviour<UIRootController>.Instance.mapLevelPopupController.EnableStartButton(false);

			ButtonEffectInOut();

			// Returns the tween duration so callers can wait for the return.
			return deltaTime;
		}

		void OnMoveParrentComplete()
		{
			weaponParrent.GetComponent<SelectWeaponButtonController>().OnReturnComplete();
			Destroy(weaponIcon.gameObject);
			selectedImage.SetActive(false);
			nonSelectedImage.SetActive(true);
		}

		public bool GetSelectedStatus()
		{
			return selected;
		}


	
		void OnSelectedComplete()
		{
			transform.DOKill();
			ButtonEffectOutIn();
			selectedImage.SetActive(true);
			nonSelectedImage.SetActive(false);
			weaponParrent.GetComponent<SelectWeaponButtonController>().OnSelctedComplete();
		}
		
		
		
		void ButtonEffectOutIn()
		{
			Sequence line = DOTween.Sequence();
			line.Append(transform.DOScale(1.2f, 0.1f));
			line.Append(transform.DOScale(1f,   0.1f));
		}
		
		void ButtonEffectInOut()
		{
			Sequence line = DOTween.Sequence();
			line.Append(transform.DOScale(0.8f, 0.1f));
			line.Append(transform.DOScale(1f,   0.1f));
		}


		void RefreshWeaponCoolDownTime()
		{
			// Also covers a destroyed label, since Unity's == treats destroyed objects as null.
			if (idWeaponSelected < 0 || cooldownTime == null) return;

			UILabel label = cooldownTime.GetComponent<UILabel>();
			if (label == null) return;

			// Milliseconds over 1000 give seconds, e.g. 2500 → 2.5, before the reload buff is
			// applied.
			float cooldownTimeSeconds = Singleton<Parameter.WeaponParameter>.Instance.GetWeaponCooldownTimeMiliSecond(idWeaponSelected)/1000f;
			cooldownTimeSeconds = Gameplay.WeaponChooseController.ApplyBuffToReloadTime(cooldownTimeSeconds);

			label.text = cooldownTimeSeconds.ToString();
		}
	}
}
