/*
 * Represents one tower slot in the build bar. Init loads a tower's price, icon and air-attack
 * marker, while Locked and Empty switch the slot to a fixed view. For other slots, Update compares
 * the price with the player's money every frame and dims the icons and price when it cannot be
 * afforded. Pressing a non-empty slot cancels any special weapon being moved. If the slot is
 * affordable and the game is not over, the press hides the group, spawns the tower with a random
 * gun angle and closes an open upgrade popup; releasing shows the group again.
 */
using DG.Tweening;
using Gameplay;
using Middle;
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
	public class TowerChooseController : MonoBehaviour
	{
		private enum Status { empty, locked, enable, disable }

		[System.NonSerialized]
		public int id;
		int level;
		int price;

		[SerializeField] Text priceText;
		[SerializeField] Image towerIcon;
		[SerializeField] GameObject airIcon;
		[SerializeField] GameObject lockIcon;
		[SerializeField] GameObject emptyIcon;

		/// <summary>
		/// Starts as enable. Update overwrites it with enable or disable every frame until Locked
		/// or Empty sets a state that Update no longer touches.
		/// </summary>
		Status status = Status.enable;

		Color towerIconOffColor = new Color(0.33333333333333523333333333333335f, 0.33333333333333523333333333333335f, 0.33333333333333523333333333333335f, 1);
		Color airIconOffColor = new Color(0.33333333333333523333333333333335f, 0.33333333333333523333333333333335f, 0.33333333333333523333333333333335f, 1);
		Color priceTextOffColor = new Color(0.7843137254901960784313725490196f, 0.7843137254901960784313725490196f, 0.7843137254901960784313725490196f, 1);

		public void Init(int id) {
			this.id = id;
			price = MiddleDelivery.Instance.GetPrice(id, 0);
			SetTowerPrice(price);
			SetTowerIcon();
			SetAirIcon();
		}

		public void Locked() {
			status = Status.locked;
			ViewWhenLocked();
		}

		public void Empty() {
			status = Status.empty;
			ViewEmpty();
		}

		void Update() {
			if(status == Status.empty) { return; }
			if(status == Status.locked) { return; }
			UpdateEnougtMoney();
			UpdateView();
		}

		void UpdateEnougtMoney() {
			if(price <= GameData.Instance.Money) {
				status = Status.enable;
			}
			else {
				status = Status.disable;
			}
		}

		void UpdateView() {
			if(status == Status.enable) {
				ViewNomal();
			}
			else {
				ViewDisable();
			}
		}

		public void SetTowerPrice(int price) {
			priceText.text = string.Empty + price;
		}

		public void SetTowerIcon() {
			towerIcon.sprite = ListTowerIconController.Current.listIconSprite[id];
		}

		void SetAirIcon() {
			airIcon.SetActive(MiddleDelivery.Instance.GetIsAirAttack(id));
		}

		void ViewDisable() {
			towerIcon.color = towerIconOffColor;
			airIcon.GetComponent<Image>().color = airIconOffColor;
			priceText.color = priceTextOffColor;
		}

		void ViewNomal() {
			towerIcon.color = Color.white;
			airIcon.GetComponent<Image>().color = Color.white;
			// Keeps the price text's current alpha and only resets its colour channels to white.
			priceText.color = new Color(Color.white.r, Color.white.g, Color.white.b, priceText.color.a);
		}

		void ViewWhenLocked() {
			towerIcon.gameObject.SetActive(false);
			airIcon.gameObject.SetActive(false);
			priceText.gameObject.SetActive(false);
			lockIcon.SetActive(true);
			emptyIcon.SetActive(false);
		}

		/// <summary>
		/// Unlike the locked view, emptyIcon is not toggled here, so it keeps whatever active state
		/// it already has.
		/// </summary>
		void ViewEmpty() {
			towerIcon.gameObject.SetActive(false);
			airIcon.gameObject.SetActive(false);
			priceText.gameObject.SetActive(false);
			lockIcon.SetActive(false);
		}

		void OnMouseDown() {
			// Set before the empty check, so a press on an empty slot still counts as a button
			// touch.
			GameData.Instance.isTouchButton = true;
			if(status == Status.empty) { return; }
			if(GameData.Instance.IsMovingSpecialWeapon) {
				WeaponChooseController.Instance.CancelSelect();
			}
			if(GameData.Instance.IsGameOver == false && status == Status.enable) {
				SelectedAnimation();
				// Spawns the tower at level 0, matching the level-0 price read in Init.
				TowerModel t = SpawnTower.Current.Get(id, 0);
				t.Appear();
				t.gun.eulerAngles = new Vector3(0, 0, Random.Range(0, 360));
				if(CanvasController.Instance.upgradeTowerPopupController.isOpen) {
					CanvasController.Instance.upgradeTowerPopupController.ClosePopup();
				}
			}
		}

		void OnMouseUp() {
			if(status == Status.empty) { return; }
			if(GameData.Instance.IsGameOver == false && status == Status.enable) {
				UnSelectedAnimation();
			}
		}

		void SelectedAnimation() {
			CanvasController.Instance.groupChooseController.Hide();
		}

		void UnSelectedAnimation() {
			CanvasController.Instance.groupChooseController.Show();
		}
	}
}
