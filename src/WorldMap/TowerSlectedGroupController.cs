/*
 * Tracks which tower id sits in each tower slot. SelectTower stores the id, finds the first
 * unfilled slot through GetTowerSlotToPush and hands it the icon and price; slots clear their own
 * entry when emptied. FullSlot re-evaluates the start button and whether all buyable slots are
 * filled.
 */
using UnityEngine;
using System.Collections.Generic;
using Gameplay;

namespace WorldMap
{
	public class TowerSlectedGroupController : GroupController 
	{
		public int towerIdSelected;
		public List<int> towersIdSelected;
		public bool fullSlot;
		TowerSelectedButtonController towerSelectedButtonController;

		int unSelected = -1;

		private void Awake()
		{
			// Appends one -1 per member so that later writes by slot index stay in range.
			for (int i = 0; i < listMemebers.Count ; i++)
			{
				towersIdSelected.Add(unSelected);
			}
			
		}

		public void CheckSelectedTowerLockStatus()
		{
			foreach (GameObject memeber in listMemebers)
			{
				memeber.GetComponent<TowerSelectedButtonController>().CheckLock();
			}
		}
		
		public void SelectTower(int towerIdSelected, Transform towerIcon, Transform towerPrice, bool isAttackAir, Transform towerParrent, out TowerSelectedButtonController slotSelected)
		{
			this.towerIdSelected = towerIdSelected;
			// The slot lookup also writes the chosen id, so towerIdSelected must be stored first.
			slotSelected = GetTowerSlotToPush();
			towerSelectedButtonController.OnSelected(towerIdSelected, towerIcon, towerPrice, isAttackAir, towerParrent);
		}
		
		public TowerSelectedButtonController GetTowerSlotToPush()
		{
			for (int i = 0; i < listMemebers.Count; i++)
			{
				TowerSelectedButtonController tower = listMemebers[i].GetComponent<TowerSelectedButtonController>();
				if (!tower.isFilled)
				{
					towerSelectedButtonController = tower;
					towersIdSelected[i] = towerIdSelected;
					return tower;
				}
			}
			return null;
		}
		
		public bool FullSlot()
		{
			SingletonMonoBehaviour<UIRootController>.Instance.mapLevelPopupController.EnableStartButton(false);
            
			// The start button is enabled only when a special weapon is chosen and at least one
			// buyable slot is filled.
			if (SingletonMonoBehaviour<MapLevelGroupManager>.Instance.specialWeaponSelectedButtonController.GetSelectedStatus())
			{
				for (int i = 0; i < Middle.Config.Instance.NumberTowerCanBuy;i++)
				{
					TowerSelectedButtonController tower = listMemebers[i].GetComponent<TowerSelectedButtonController>();
					if (tower.isFilled)
					{
						SingletonMonoBehaviour<UIRootController>.Instance.mapLevelPopupController.EnableStartButton(true);
						break;
					}
				}
			}
			else
			{
				SingletonMonoBehaviour<UIRootController>.Instance.mapLevelPopupController.EnableStartButton(false);
			}
			
			// Full means every buyable slot is filled; e.g. with 2 buyable and slot 1 empty, this
			// returns false.
			for (int i = 0; i <  Middle.Config.Instance.NumberTowerCanBuy; i++)
			{
				TowerSelectedButtonController tower = listMemebers[i].GetComponent<TowerSelectedButtonController>();
				if (!tower.isFilled)
				{
					fullSlot = false;
					return fullSlot;
				}

			}
			fullSlot = true;
			return fullSlot;
		}


		/// <summary>
		/// Editor context-menu action that numbers each slot's id by its list position.
		/// </summary>
		[ContextMenu("Init")]
		void Init()
		{
			for (int i = 0; i < listMemebers.Count; i++)
			{
				listMemebers[i].GetComponent<TowerSelectedButtonController>().id = i;

			}
		}
	}
}
