/*
 * Drives the special-weapon button. Awake reads the chosen weapon id, its cooldown shortened by
 * the global buff, its air flag and its icon, then resets and refreshes once. Once the game has
 * started, each frame adds elapsed milliseconds to countTime and turns that into a charge
 * percentage. The weapon becomes available at full charge (land mines: at least one of up to three
 * stored charges), and the icon is dimmed while it is not available. A click on an available
 * weapon selects it, flags the shared game data as moving a weapon, shows the cancel icon and
 * makes the matching weapon appear; pressing again while selected cancels the selection.
 */
using DG.Tweening;
using Middle;
using Parameter;
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
	public class WeaponChooseController : SingletonMonoBehaviour<WeaponChooseController>
	{
		/* View component */
		[SerializeField] Text percentText;
		[SerializeField] Image iconSprite;
		[SerializeField] Image iconCancel;
		[SerializeField] Sprite[] iconsSprite;

		/* Special type */
		[SerializeField] GameObject mineNumberObject;
		[SerializeField] Text mineNumberText;

		/* For air weapon */
		[SerializeField] GameObject airObj;
		Image airObjImage;
		/// <summary>
		/// Looks up the Image on airObj on first use and caches it.
		/// </summary>
		Image AirObjectImage {
			get {
				if(airObjImage == null) { airObjImage = airObj.GetComponent<Image>(); }
				return airObjImage;
			}
		}

		/* State component */
		bool isReturnOneTime = false;
		bool isSlected = false;
		bool isAttackAir = false;
		bool isCanUse = false;
		bool isAvailable = false;

		int id;
		float reload;
		float countTime;
		int percent = 0;
		/// <summary>
		/// Land-mine charge on a 0–300 scale; each full 100 is one stored mine, up to three.
		/// </summary>
		int percent300 = 0;
		int mineNumber = 0;

		SpecialWeaponType specialWeaponType;

		public event System.Action<int> OnUseWeapon;

		void Awake() {
			id = GameData.Instance.WeaponId;
			// The id is cast straight to the enum, so ids must match SpecialWeaponType values; the
			// same id also indexes iconsSprite.
			specialWeaponType = (SpecialWeaponType)(id);
			reload = ApplyBuffToReloadTime(WeaponParameter.Instance.GetWeaponCooldownTimeMiliSecond(id));
			isAttackAir = WeaponParameter.Instance.GetAirAttackStatus(id);
			iconSprite.sprite = iconsSprite[id];
			iconCancel.gameObject.SetActive(false);
			// Reload clears the counters and runs UpdateOneTime. Init runs it again after setting
			// the mine counter's visibility.
			Reload();
			Init();
		}

		void Update() {
			// Charging is frozen until the game starts, because countTime only grows inside these
			// per-frame calls.
			if(!GameData.Instance.isGameStarted) { return; }
			UpdatePercent();
			UpdateStatus();
			UpdateView();
		}

		//////////////////////////////////////////////////////////////////////////////////
		/// INIT
		//////////////////////////////////////////////////////////////////////////////////
		public void Init() {
			switch(specialWeaponType) {
			case SpecialWeaponType.AtomicBomb:
				InitAtomicBomb();
				break;
			case SpecialWeaponType.LandMine:
				InitLandMine();
				break;
			case SpecialWeaponType.GravityField:
				InitGravityField();
				break;
			case SpecialWeaponType.NeutralizingDevice:
				InitNeutralizingDevice();
				break;
			}
			// Refreshes percent, status and view once, so the button shows its state before the
			// first charging frame.
			UpdateOneTime();
		}

		void InitAtomicBomb() {
			mineNumberObject.SetActive(false);
		}

		void InitLandMine() {
			mineNumberObject.SetActive(true);
		}

		void InitGravityField() {
			mineNumberObject.SetActive(false);
		}

		void InitNeutralizingDevice() {
			mineNumberObject.SetActive(false);
		}

		//////////////////////////////////////////////////////////////////////////////////
		/// UPDATE
		//////////////////////////////////////////////////////////////////////////////////
		void UpdatePercent() {
			switch(specialWeaponType) {
			case SpecialWeaponType.AtomicBomb:
				UpdatePercentAtomicbomb();
				break;
			case SpecialWeaponType.LandMine:
				UpdatePercentLandMine();
				break;
			case SpecialWeaponType.GravityField:
				UpdatePercentGravityField();
				break;
			case SpecialWeaponType.NeutralizingDevice:
				UpdatePercentNeutralizingDevice();
				break;
			}
			percentText.text = IntToFixedString.ToFixedStringPercentage(percent);
		}

		void UpdatePercentAtomicbomb() {
			if(percent < 100) {
				countTime += Time.deltaTime * 1000;
				// e.g. reload 20000 ms with 5000 ms accumulated gives 25; once percent reaches
				// 100, countTime stops growing.
				percent = (int)(countTime / reload * 100);
			}
			else {
				percent = 100;
			}
			isAvailable = percent >= 100;
		}

		void UpdatePercentLandMine() {
			if(percent300 < 300) {
				countTime += Time.deltaTime * 1000;
				percent300 = (int)(countTime / reload * 100);
				percent = percent300 % 100;
				// e.g. countTime 25000 with reload 10000 gives percent300 250: two mines are ready
				// and the bar shows 50 towards the third.
				mineNumber = (int)(percent300 / 100f);
			}
			else {
				percent300 = 300;
				percent = 100;
			}
			// Available as soon as one mine is stored, even while the next one is still charging.
			isAvailable = mineNumber > 0;
			mineNumberText.text = IntToFixedString.ToFixedString(mineNumber);
		}

		void UpdatePercentGravityField() {
			if(percent < 100) {
				countTime += Time.deltaTime * 1000;
				percent = (int)(countTime / reload * 100);
			}
			else {
				percent = 100;
			}
			isAvailable = percent >= 100;
		}

		void UpdatePercentNeutralizingDevice() {
			if(percent < 100) {
				countTime += Time.deltaTime * 1000;
				percent = (int)(countTime / reload * 100);
			}
			else {
				percent = 100;
			}
			isAvailable = percent >= 100;
		}

		void UpdateStatus() {
			isCanUse = isAvailable && isSlected;
			// Drops the selection once the charge is gone, e.g. after OnUsedLandMine spends the
			// last stored mine.
			if(!isAvailable && isSlected) { CancelSelect(); }
		}

		void UpdateView() {
			if(isAvailable) {
				ViewAvailable();
			}
			else {
				ViewNonAvailable();
			}
		}

		void UpdateOneTime() {
			UpdatePercent();
			UpdateStatus();
			UpdateView();
		}

		void UpdateFillIcon() {
			iconSprite.fillAmount = (float)percent / 100;
		}
		//////////////////////////////////////////////////////////////////////////////////
		/// UPDATE
		//////////////////////////////////////////////////////////////////////////////////

		//////////////////////////////////////////////////////////////////////////////////
		/// RELOAD
		//////////////////////////////////////////////////////////////////////////////////
		public void Reset() {
			// Unlike CancelSelect, this does not clear the shared game-data selection flags.
			iconCancel.gameObject.SetActive(false);
			countTime = 0;
			percent = 0;
			percent300 = 0;
			isSlected = false;
		}

		public void Reload() {
			Reset();
			UpdateOneTime();
		}
		//////////////////////////////////////////////////////////////////////////////////
		/// RELOAD
		//////////////////////////////////////////////////////////////////////////////////

		//////////////////////////////////////////////////////////////////////////////////
		/// PUBLIC FUNCTION
		//////////////////////////////////////////////////////////////////////////////////
		public bool IsCanUsed() {
			return isCanUse;
		}
		//////////////////////////////////////////////////////////////////////////////////
		/// PUBLIC FUNCTION
		//////////////////////////////////////////////////////////////////////////////////

		//////////////////////////////////////////////////////////////////////////////////
		/// VIEW CONTROLLER
		//////////////////////////////////////////////////////////////////////////////////
		void ViewAvailable() {
			var newColor = new Color(1, 1, 1, 1);
			iconSprite.color = newColor;
			AirObjectImage.color = newColor;
		}

		void ViewNonAvailable() {
			var newColor = new Color(1, 1, 1, 0.5f);
			iconSprite.color = newColor;
			AirObjectImage.color = newColor;
		}
		//////////////////////////////////////////////////////////////////////////////////
		/// VIEW CONTROLLER
		//////////////////////////////////////////////////////////////////////////////////

		void SelectedAnimation() {
			const float duration = 0.2f;
			transform.DOScale(Vector3.one * 1.2f, duration)
				.SetEase(Ease.OutCubic);
		}

		void UnSelectedAnimation() {
			const float duration = 0.1f;
			// Scales back over 0.25 × 0.1 = 0.025 s.
			transform.DOScale(Vector3.one * 1f, 0.25f * duration)
				.SetEase(Ease.InOutCubic);
		}

		public void OnClick() {
			// OnMouseDown sets this flag when a press cancels the selection, so the click that
			// follows is swallowed once instead of selecting the weapon again.
			if(isReturnOneTime) {
				isReturnOneTime = false;
				return;
			}
			if(GameData.Instance.IsPause) { return; }
			// Only an available, unselected weapon can be picked; while it is selected, a further
			// click does nothing here.
			if(isAvailable && !isSlected) {
				isSlected = true;
				GameData.Instance.IsMovingSpecialWeapon = true;
				GameData.Instance.mouseWeaponStatus = MouseWeaponStatus.SelectedWeapon;

				CanCancelChoose();

				SingletonMonoBehaviour<UISoundManager>.Instance.PlayClick();
				switch(specialWeaponType) {
				case SpecialWeaponType.AtomicBomb:
					SingletonMonoBehaviour<SpecialWeaponsMananger>.Instance.GetAtomicBoom().Appear();
					break;
				case SpecialWeaponType.LandMine:
					SingletonMonoBehaviour<SpecialWeaponsMananger>.Instance.GetLandMine().Appear();
					break;
				case SpecialWeaponType.GravityField:
					SingletonMonoBehaviour<SpecialWeaponsMananger>.Instance.GetGravityField().Appear();
					break;
				case SpecialWeaponType.NeutralizingDevice:
					SingletonMonoBehaviour<SpecialWeaponsMananger>.Instance.GetNeutralizingDevice().Appear();
					break;
				}

				if(OnUseWeapon != null) {
					// Subscribers receive the weapon type as an int, the same value as the weapon
					// id.
					OnUseWeapon((int)specialWeaponType);
				}
			}
		}

		public void OnMouseDown() {
			// Counts as a button touch whether or not a selection is cancelled.
			GameData.Instance.isTouchButton = true;
			if(isSlected) {
				CancelSelect();
				isReturnOneTime = true;
				SingletonMonoBehaviour<UISoundManager>.Instance.PlayClick();
			}
		}

		public void CancelSelect() {
			isSlected = false;
			GameData.Instance.mouseWeaponStatus = MouseWeaponStatus.None;
			iconCancel.gameObject.SetActive(false);
			GameData.Instance.IsMovingSpecialWeapon = false;
		}

		void CanCancelChoose() {
			iconCancel.gameObject.SetActive(true);
		}

		public void OnUsedLandMine() {
			// Spends one mine's worth of charge; e.g. countTime 25000 with reload 10000 drops to
			// 15000, and the next update recomputes percent300 as 150.
			countTime -= reload;
			percent300 -= 100;
		}

		public void OnUsedGravityField() {
			// The gravity field's charge restarts from zero.
			countTime = 0;
			percent = 0;
		}

		public static float ApplyBuffToReloadTime(float originalReloadTime) {
			var cutOffPercentage = GlobalBuff.Instance.GetValue(GlobalUpgradeItem.SpecialWeaponCoolDownCutOffPercentage);
			// Cuts the cooldown by the buff percentage of its whole-number part; e.g. 10000.5 ms
			// with a cut of 20 gives 10000.5 − 2000 = 8000.5 ms.
			return originalReloadTime - ((int)originalReloadTime * cutOffPercentage / 100f);
		}
	}
}
