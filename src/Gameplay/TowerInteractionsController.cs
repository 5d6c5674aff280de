/*
 * Links a tower to nearby towers and pushes its damage bonus onto them, drawing a line effect to
 * each one. After StartInteract sets the range and the link cap, each unpaused Update scans the
 * active towers and links the closest eligible ones until the cap is reached, then rewrites every
 * linked tower's bonus percent. Line effects are pooled in lineConnections: the serialized
 * lineConnection is the first entry, and more are cloned on demand. Disconnecting, the resets and
 * the cut-road list undo links or block towers from being linked again until the next reset.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay {
	[RequireComponent (typeof(TowerModel))]
	public class TowerInteractionsController : MonoBehaviour {
		public LineTowerConnectionController lineConnection;
		/// <summary>
		/// Scratch list that FindNearTowers fills and then empties within the same call.
		/// </summary>
		public List<TowerModel> availableInteractionTowers = new List<TowerModel> ();
		public List<TowerModel> interactionTowers = new List<TowerModel> ();
		/// <summary>
		/// Towers blocked from relinking after DisconnectTowerCutRoad, until ResetWhenUpgrade
		/// clears the list.
		/// </summary>
		public List<TowerModel> cutRoadTowers = new List<TowerModel> ();
		[SerializeField]
		private List<LineTowerConnectionController> lineConnections = new List<LineTowerConnectionController> ();
		/// <summary>
		/// World units, compared as a square against sqrMagnitude to avoid a square root.
		/// </summary>
		private float range = 3;
		private TowerModel ownerTower;
		private int bonusDamagePercent;
		public int maxInteractionTower;
		private int CountInteractionTower {
			get { return interactionTowers.Count; }
		}

		private bool isStartInteract = false;
		private bool isAddFirstLine = false;
		private void Start () {
			ownerTower = GetComponent<TowerModel> ();
			AddFirstLine ();
		}

		/// <summary>
		/// The flag makes this run once, whether Start or SetTowersInteracted gets here first. It
		/// hides the template line and registers it as the first pooled line.
		/// </summary>
		private void AddFirstLine () {
			if (!isAddFirstLine) {
				lineConnection.Awake ();
				isAddFirstLine = true;
				lineConnection.gameObject.SetActive (false);
				// ownerTower is still null when SetTowersInteracted runs before Start.
				if (null == ownerTower) {
					ownerTower = GetComponent<TowerModel> ();
				}

				lineConnection.towerScale = ownerTower.transform.localScale.x;
				lineConnection.towerInteractionsController = this;
				lineConnections.Add (lineConnection);
			}
		}

		/// <summary>
		/// Makes the first scan push bonus and link state onto towers restored through
		/// SetTowersInteracted.
		/// </summary>
		private bool isCheckedWhenUpdate = false;
		private void Update () {
			if (GameData.Instance.IsPause) {
				return;
			}
			if (isStartInteract) {
				FindNearTowers ();
				UpdateBonusDamage ();
			}
		}

		public void ResetWhenSellTower () {
			foreach (TowerModel tower in interactionTowers) {
				tower.isConnectedToOtherTower = false;
				tower.bonusDmgPercent = 0;
			}
			ResetWhenUpgrade ();
		}

		public void RestartGame () {
			ResetWhenSellTower ();
		}

		/// <summary>
		/// Stops the Update scan, returns every pooled line via Reset and empties the lists. The
		/// linked towers' own flags and bonus are cleared only by ResetWhenSellTower.
		/// </summary>
		public void ResetWhenUpgrade () {
			isStartInteract = false;
			interactionTowers.Clear ();
			foreach (LineTowerConnectionController line in lineConnections) {
				line.Reset ();
			}
			cutRoadTowers.Clear ();
			availableInteractionTowers.Clear ();
		}

		/// <summary>
		/// The range arrives in hundredths: 250 becomes 2.5 units, and the float divisor keeps it
		/// from truncating to 2. Start must already have set ownerTower.
		/// </summary>
		public void StartInteract (int range) {
			
			this.range = range / 100.0f;
			isStartInteract = true;
			bonusDamagePercent = ownerTower.OriginalParameter.damageBonusPercent;
			maxInteractionTower = ownerTower.OriginalParameter.maxInteraction;
		}

		/// <summary>
		/// Frees a slot that the next scan can refill, and returns the tower's line to the pool.
		/// </summary>
		public void DisconnectTower (TowerModel tower) {
			
			tower.isConnectedToOtherTower = false;
			tower.bonusDmgPercent = 0;
			tower.connectedTower = null;
			interactionTowers.Remove (tower);
			tower.lineTowerConnectionController.Reset ();
		}

		/// <summary>
		/// The swapped percent reaches the linked towers on the next UpdateBonusDamage.
		/// </summary>
		public void HellfireStart () {
			bonusDamagePercent = ownerTower.OriginalParameter.damageBonusPercentHellfire;
		}

		public void HellfireEnd () {
			bonusDamagePercent = ownerTower.OriginalParameter.damageBonusPercent;
		}

		public void DisconnectTowerCutRoad (TowerModel towerCutRoad) {
			DisconnectTower (towerCutRoad);
			if (!cutRoadTowers.Contains (towerCutRoad)) {
				cutRoadTowers.Add (towerCutRoad);
			}
		}

		/// <summary>
		/// Restores the given links without a range or cap check. Their bonus is applied on the
		/// first FindNearTowers.
		/// </summary>
		public void SetTowersInteracted (List<TowerModel> interactedTowers) {
			AddFirstLine ();
			foreach (TowerModel tower in interactedTowers) {
				interactionTowers.Add (tower);
				ConnectEffect (tower);
				tower.connectedTower = ownerTower;
			}
		}

		private void FindNearTowers () {
			if (!isCheckedWhenUpdate) {
				isCheckedWhenUpdate = true;
				if (interactionTowers.Count > 0) {
					foreach (TowerModel tower in interactionTowers) {
						
						TransferInfoToTowerInteraction (tower);
					}
				}
			}

			// With a cap of 2 and two links, the scan is skipped entirely.
			if (CountInteractionTower >= maxInteractionTower) {
				return;
			}

			availableInteractionTowers.Clear ();
			foreach (TowerModel tower in GameData.Instance.ListActiveTower) {
				// Candidates must be within range (range 3 means sqrMagnitude of 9 or less), not
				// the owner, not linked elsewhere, able to deal damage and not cut from the road.
				if ((transform.position - tower.transform.position).sqrMagnitude <= range * range &&
				    tower != ownerTower && !tower.isConnectedToOtherTower && tower.hasDamageRound && !cutRoadTowers.Contains (tower)) {
					availableInteractionTowers.Add (tower);
				}
			}

			// Nearest first, so the closest towers fill the free slots. With a cap of 2 and
			// candidates at squared distances 4, 1 and 9, the towers at 1 and 4 are linked.
			SorttingInteractionTowers (availableInteractionTowers);
			foreach (TowerModel interactTower in availableInteractionTowers) {
				if (CountInteractionTower < maxInteractionTower) {
					AddInteractTower (interactTower);
					ConnectEffect (interactTower);
				}
			}
			availableInteractionTowers.Clear ();
		}

		private void AddInteractTower (TowerModel tower) {
			TransferInfoToTowerInteraction (tower);
			interactionTowers.Add (tower);
		}

		private void TransferInfoToTowerInteraction (TowerModel tower) {
			tower.isConnectedToOtherTower = true;
			tower.connectedTower = ownerTower;
			tower.bonusDmgPercent = bonusDamagePercent;
		}

		private void UpdateBonusDamage () {
			if (interactionTowers.Count > 0) {
				foreach (TowerModel tower in interactionTowers) {
					tower.bonusDmgPercent = bonusDamagePercent;
				}
			}
		}

		private void RevertDamageForAllTowers () {
			
		}

		/// <summary>
		/// Stores the line on the tower so DisconnectTower can reset it later.
		/// </summary>
		private void ConnectEffect (TowerModel towerToConnect) {
			LineTowerConnectionController line = GetALine ();
			line.targetTower = towerToConnect;
			line.Connect2Point (transform.position, towerToConnect.transform.position);
			towerToConnect.lineTowerConnectionController = line;
		}

		/// <summary>
		/// Reuses the last inactive pooled line. Otherwise it clones the template together with its
		/// end effect and node particle under the same parents, and adds the clone to the pool.
		/// </summary>
		private LineTowerConnectionController GetALine () {
			LineTowerConnectionController line = null;
			foreach (LineTowerConnectionController lineEf in lineConnections) {
				if (!lineEf.gameObject.activeSelf) {
					line = lineEf;
				}
			}
			if (null == line) {
				line = Instantiate (lineConnection.gameObject).GetComponent<LineTowerConnectionController> ();
				line.transform.parent = lineConnection.transform.parent;
				line.transform.localScale = lineConnection.transform.localScale;
				line.transform.localPosition = lineConnection.transform.localPosition;

				GameObject endLineEffect = Instantiate (lineConnection.endLineEffect.gameObject);
				endLineEffect.transform.parent = lineConnection.transform.parent;
				endLineEffect.transform.localScale = lineConnection.transform.localScale;
				line.endLineEffect = endLineEffect;
				lineConnection.endLineEffect.gameObject.SetActive (true);

				GameObject particles = Instantiate (lineConnection.nodeParticle.gameObject);
				line.nodeParticle = particles.GetComponent<ParticleSystem> ();
				particles.transform.parent = lineConnection.nodeParticle.gameObject.transform.parent;
				particles.transform.localScale = lineConnection.nodeParticle.gameObject.transform.localScale;
				particles.transform.localPosition = lineConnection.nodeParticle.gameObject.transform.localPosition;
				lineConnection.nodeParticle.Play ();
				lineConnections.Add (line);
			}
			line.Active ();
			return line;
		}

		/// <summary>
		/// An insertion sort that swaps the distance list and the tower list in lockstep. For
		/// example, [4, 1, 9] becomes [1, 4, 9].
		/// </summary>
		private void SorttingInteractionTowers (List<TowerModel> listTowers) {
			///Khoảng cách tới các tháp
			List<float> dists = new List<float> ();
			foreach (TowerModel towerModel in listTowers) {
				float dist = (this.transform.position - towerModel.transform.position).sqrMagnitude;
				dists.Add (dist);
			}
			for (int i = 0; i < dists.Count; i++) {
				int j = i;
				while (j > 0) {
					float tempDist = dists[j];
					float preTempDist = dists[j - 1];
					TowerModel tempTower = listTowers[j];
					TowerModel preTempTower = listTowers[j - 1];
					if ((tempDist - preTempDist) < 0) {
						dists[j] = preTempDist;
						dists[j - 1] = tempDist;

						listTowers[j] = preTempTower;
						listTowers[j - 1] = tempTower;

						j--;
					} else {
						break;
					}
				}
			}
		}
	}
}
