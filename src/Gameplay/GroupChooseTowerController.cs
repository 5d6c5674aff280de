/*
 * Fills a row of tower slot controllers at start from the player's selected tower ids. Slots first
 * receive the valid ids in order, slots up to the buyable count are then shown empty, and any
 * remaining slots are locked. The Add context-menu command rebuilds the list from the direct
 * children.
 */
using DG.Tweening;
using Middle;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
	public class GroupChooseTowerController : MonoBehaviour
	{
		public List<TowerChooseController> lstTowerChooseController = new List<TowerChooseController>();

		List<int> towerIdsSelected = new List<int>();

		void Start() {
			InitListTowerIdsSelected();
			InitListTowerChoseController();
		}

		void InitListTowerIdsSelected() {
			towerIdsSelected = GameData.Instance.towerIdsSelected;
		}

		void InitListTowerChoseController() {
			int numberTowerCanUse = 0;
			int numberTowerEmpty = 0;
			for(int i = 0; i < towerIdsSelected.Count; i++) {
				// Ids of -1 or less are skipped, so valid ids pack into the first slots; e.g.
				// selected [3, -1, 5] fills slots 0 and 1 only.
				if(towerIdsSelected[i] > -1) {
					lstTowerChooseController[numberTowerCanUse].GetComponent<TowerChooseController>().Init(towerIdsSelected[i]);
					numberTowerCanUse++;
				}
			}

			if(lstTowerChooseController.Count >= numberTowerCanUse) {
				for(int i = numberTowerCanUse; i < Config.Instance.NumberTowerCanBuy; i++) {
					numberTowerEmpty++;
					lstTowerChooseController[i].GetComponent<TowerChooseController>().Empty();
				}
			}

			// e.g. 6 slots, 4 buyable and 2 used: slots 2 and 3 are emptied by the loop above, and
			// slots 4 and 5 are locked here.
			int numberTowerLocked = lstTowerChooseController.Count - Config.Instance.NumberTowerCanBuy;
			if(numberTowerLocked > 0) {
				for(int i = numberTowerCanUse + numberTowerEmpty; i < lstTowerChooseController.Count; i++) {
					lstTowerChooseController[i].GetComponent<TowerChooseController>().Locked();
				}
			}
		}

		[ContextMenu("Add")]
		void Add() {
			lstTowerChooseController.Clear();
			foreach(Transform child in transform) {
				lstTowerChooseController.Add(child.gameObject.GetComponent<TowerChooseController>());
			}
		}
	}
}
