/*
 * A tower on the map: its id and level, its parameters and buffs, its links to other towers, and
 * what it has unlocked. It is bought and dragged (Appear), built (StartBuild), upgraded, sold or
 * destroyed (ReturnPool), and reports these through its events.
 */
using System;
using Data;
using MyCustom;
using UnityEngine;

namespace Gameplay
{
    public class TowerModel : CustomMonoBehaviour
    {
        public int Id { get; set; }

        /// <summary>0 to 2 for the normal levels, 3 and 4 for the two ultimate branches.</summary>
        public int Level { get; private set; }

        public Parameter.Tower OriginalParameter { get; private set; }

        /// <summary>The extra values of the tower's ultimate branch, as its own TowersUltimateParameter_* class.</summary>
        public Parameter.TowersUltimateParameterBase UltimateParameter { get; private set; }

        [SerializeField]
        private BuffsHolder buffsHolder;

        public BuffsHolder BuffsHolder => buffsHolder;

        public Vector2 CachedPosition { get; private set; }

        public Transform gun;
        public Transform gunBarrel;

        public bool isUsingHellFire;
        public bool isConnectedToOtherTower;
        public TowerModel connectedTower;
        public TowerModel connectedEnhancerTower;
        public int bonusDmgPercent;
        public bool hasDamageRound;
        public LineTowerConnectionController lineTowerConnectionController;

        public event Action<TowerModel> OnReturnToPool;

        /// <summary>Raised with the old tower and the tower that replaces it.</summary>
        public event Action<TowerModel, TowerModel> OnUpgrade;

        public event Action<TowerModel> OnBuildFinished;

        /// <summary>Whether the second ultimate branch of this tower has been unlocked (shop or bundle).</summary>
        public bool UnlockUlti2
        {
            get { return ReadWriteData.Instance.ReadDataUnlockUlti2(Id); }
        }

        /// <summary>Shows the tower under the finger, to be dragged to its place.</summary>
        public void Appear()
        {
        }

        public void StartBuild(int id, int level)
        {
        }

        public void ShowSize(bool show)
        {
        }

        public void ReturnPool(bool isSold)
        {
        }

        public void StartAutoDestroy()
        {
        }

        public void StopAutoDestroy()
        {
        }
    }
}
