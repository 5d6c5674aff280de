/*
 * A tower on the map: its id and level, its parameters and buffs, its links to other towers, and
 * what it has unlocked. It is bought and dragged (Appear), built (StartBuild), upgraded, sold or
 * destroyed (ReturnPool), and reports these through its events.
 */
using System;
using System.Collections;
using Data;
using MyCustom;
using Parameter;
using UnityEngine;

namespace Gameplay
{
    public class TowerModel : CustomMonoBehaviour
    {
        /// <summary>Seconds a pooled tower waits before it is destroyed.</summary>
        const float AutoDestroyDelay = 60f;

        [SerializeField]
        private int id;

        [SerializeField]
        private int level;

        public int Id { get { return id; } set { id = value; } }

        /// <summary>0 to 2 for the normal levels, 3 and 4 for the two ultimate branches.</summary>
        public int Level { get { return level; } private set { level = value; } }

        public Parameter.Tower OriginalParameter { get; private set; }

        /// <summary>The extra values of the tower's ultimate branch, as its own TowersUltimateParameter_* class.</summary>
        public Parameter.TowersUltimateParameterBase UltimateParameter { get; private set; }

        [SerializeField]
        private BuffsHolder buffsHolder;

        public BuffsHolder BuffsHolder => buffsHolder;

        public Vector2 CachedPosition { get; private set; }

        public Transform gun;
        public Transform gunBarrel;

        /// <summary>Shown for a moment when a tower being dragged touches this one.</summary>
        [SerializeField]
        private GameObject sizeObject;

        /// <summary>The marker on the map: green once hellfire is charged, red while it runs, hidden otherwise.</summary>
        [SerializeField]
        private HellfireController hellfireMarker;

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

        private TowerController[] controllers;
        private TowerInteractionsController interactions;
        private BuildTowerFilled buildFilled;
        private float hellFireCharge;
        private Coroutine autoDestroy;

        public bool IsBuilt { get; private set; }

        /// <summary>Whether the second ultimate branch of this tower has been unlocked (shop or bundle).</summary>
        public bool UnlockUlti2
        {
            get { return ReadWriteData.Instance.ReadDataUnlockUlti2(Id); }
        }

        public int Reload => isUsingHellFire ? OriginalParameter.reloadHellFire : OriginalParameter.reload;

        public int DamageRound => Damage(isUsingHellFire ? OriginalParameter.damageHellFireRound : OriginalParameter.damageRound);

        public int DamageAir => Damage(isUsingHellFire ? OriginalParameter.damageHellFireAir : OriginalParameter.damageAir);

        /// <summary>How far the hellfire has recharged, 0 to 100.</summary>
        public float HellFirePercent => Mathf.Clamp01(hellFireCharge / OriginalParameter.hellFireCoolDown) * 100f;

        public bool CanHellFire => IsBuilt && !isUsingHellFire && HellFirePercent >= 100f;

        /// <summary>The damage with the link bonus and the tower's damage buffs, in percent.</summary>
        int Damage(int damage)
        {
            float percent = 100 + bonusDmgPercent + buffsHolder.GetBuffsValue(new[] { "DamageIncrementCommon" })
                - buffsHolder.GetBuffsValue(new[] { "DamageDecrementCommon" });
            return Mathf.Max(0, (int)(damage * percent / 100f));
        }

        private void Awake()
        {
            OriginalParameter = TowerParameter.Instance.GetTowerParameter(id, level);
            UltimateParameter = level >= 3 ? TowersUltimateParameter.Instance.GetTowersUltimateParameter(id, level - 3) : null;
            hasDamageRound = OriginalParameter.isRoundAttack && OriginalParameter.damageRound > 0;
            InitUltimate();
            interactions = GetComponent<TowerInteractionsController>();
            controllers = GetComponents<TowerController>();
            foreach (TowerController controller in controllers)
            {
                controller.TowerModel = this;
            }
            foreach (TowerController controller in controllers)
            {
                controller.Initialize();
            }
        }

        /// <summary>Hands the ultimate branch's table values to the skill component that uses them.</summary>
        void InitUltimate()
        {
            switch (UltimateParameter)
            {
                case TowersUltimateParameter_1_1 freeze:
                    GetComponent<TowerSkillShortFreezeBullet>().SetData(freeze.cooldownTime, freeze.activationTime);
                    break;
                case TowersUltimateParameter_4_1 slow:
                    GetComponent<TowerSkillIncreaseSlow>().Init(slow.slowChancePercentage, slow.slowSpeedPercentage, slow.slowActivationTime, slow.isClearBuff);
                    break;
                case TowersUltimateParameter_5_0 burn:
                    GetComponent<Tower5Ultimate0>().Init(burn.burningDamg, burn.burningTime);
                    break;
                case TowersUltimateParameter_14_1 burn:
                    GetComponent<Tower5Ultimate0>().Init(burn.burningDamg, burn.burningTime);
                    break;
            }
        }

        private void Update()
        {
            if (IsBuilt && !isUsingHellFire)
            {
                hellFireCharge += Time.deltaTime;
                if (CanHellFire && !hellfireMarker.gameObject.activeSelf)
                {
                    hellfireMarker.CanHellFire();
                }
            }
        }

        /// <summary>Shows the tower under the finger, to be dragged to its place.</summary>
        public void Appear()
        {
            IsBuilt = false;
            isUsingHellFire = false;
            enabled = false;
            BuyTower buyTower = GetComponent<BuyTower>();
            if (buyTower != null)
            {
                buyTower.enabled = true;
            }
            foreach (TowerController controller in controllers)
            {
                controller.OnAppear();
            }
        }

        /// <summary>Pays the level's price and builds the tower where it stands; it is active after its build time.</summary>
        public void StartBuild(int id, int level)
        {
            GameData.Instance.Money -= OriginalParameter.price;
            CachedPosition = transform.position;
            buildFilled = PoolFilled.Current.Get();
            buildFilled.transform.position = transform.position;
            StartCoroutine(Build(OriginalParameter.timeBuild / 1000f));
        }

        IEnumerator Build(float seconds)
        {
            for (float time = 0; time < seconds; time += Time.deltaTime)
            {
                buildFilled.UpdateFilled(time / seconds);
                yield return null;
            }
            buildFilled.UpdateFilled(1f);
            PoolFilled.Current.Push(buildFilled);
            buildFilled = null;
            FinishBuild();
        }

        void FinishBuild()
        {
            IsBuilt = true;
            hellFireCharge = 0;
            GameData.Instance.AddTowerToActiveList(this);
            foreach (TowerController controller in controllers)
            {
                controller.OnBuildFinished();
            }
            if (interactions != null)
            {
                interactions.StartInteract(OriginalParameter.attackRangeMax);
            }
            OnBuildFinished?.Invoke(this);
        }

        /// <summary>Replaces this tower with the given level's tower, which pays its price and builds in its place.</summary>
        public TowerModel Upgrade(int nextLevel)
        {
            TowerModel next = SpawnTower.Current.Get(Id, nextLevel);
            next.Appear();
            next.GetComponent<BuyTower>().enabled = false;
            next.enabled = true;
            next.transform.position = transform.position;
            next.gun.rotation = gun.rotation;
            GetComponent<TowerSoundController>().StartUpgrade();
            OnUpgrade?.Invoke(this, next);
            ReturnPool(false);
            next.StartBuild(Id, nextLevel);
            return next;
        }

        public void StartHellFire()
        {
            isUsingHellFire = true;
            GetComponent<TowerSoundController>().HellfireStart();
            hellfireMarker.RunHellFire();
            foreach (TowerController controller in controllers)
            {
                controller.OnHellFireStart();
            }
            if (interactions != null)
            {
                interactions.HellfireStart();
            }
            CustomInvoke(FinishHellFire, OriginalParameter.hellFireTime);
        }

        void FinishHellFire()
        {
            isUsingHellFire = false;
            hellFireCharge = 0;
            hellfireMarker.Stop();
            foreach (TowerController controller in controllers)
            {
                controller.OnHellFireFinish();
            }
            if (interactions != null)
            {
                interactions.HellfireEnd();
            }
        }

        public void ShowSize(bool show)
        {
            if (sizeObject != null)
            {
                sizeObject.SetActive(show);
                if (show)
                {
                    CustomInvoke(() => sizeObject.SetActive(false), 1f);
                }
            }
        }

        /// <summary>A tap on a built tower opens its popup.</summary>
        private void OnMouseUpAsButton()
        {
            if (!IsBuilt || GameData.Instance.IsBuying || GameData.Instance.IsGameOver)
            {
                return;
            }
            GameData.Instance.isTouchTower = true;
            UpgradeTowerPopupController.Current.Open(this);
        }

        /// <summary>Takes the tower off the map (sold when isSold) and back to its pool.</summary>
        public void ReturnPool(bool isSold)
        {
            StopAllCoroutines();
            CustomCancelInvoke();
            if (buildFilled != null)
            {
                PoolFilled.Current.Push(buildFilled);
                buildFilled = null;
            }
            foreach (TowerController controller in controllers)
            {
                controller.OnReturnPool();
            }
            if (interactions != null)
            {
                interactions.ResetWhenSellTower();
            }
            if (connectedTower != null)
            {
                connectedTower.GetComponent<TowerInteractionsController>().DisconnectTower(this);
            }
            OnReturnToPool?.Invoke(this);
            if (UpgradeTowerPopupController.Current != null && UpgradeTowerPopupController.Current.Tower == this)
            {
                UpgradeTowerPopupController.Current.ClosePopup();
            }
            if (IsBuilt)
            {
                IsBuilt = false;
                GameData.Instance.RemoveTowerFromActiveList(this, isSold);
            }
            isUsingHellFire = false;
            hellfireMarker.Stop();
            buffsHolder.ResetBuffs();
            GameplayManager.Instance.towerRange.GetComponent<TowerRangeController>().HideRange(gameObject);
            SpawnTower.Current.Push(this, Id, Level);
        }

        /// <summary>A pooled tower (inactive) is destroyed after a while unless it is taken again; the pool runs the timer.</summary>
        public void StartAutoDestroy()
        {
            autoDestroy = SpawnTower.Current.StartCoroutine(AutoDestroy());
        }

        public void StopAutoDestroy()
        {
            if (autoDestroy != null)
            {
                SpawnTower.Current.StopCoroutine(autoDestroy);
                autoDestroy = null;
            }
        }

        IEnumerator AutoDestroy()
        {
            yield return new WaitForSeconds(AutoDestroyDelay);
            SpawnTower.Current.Remove(this);
            Destroy(gameObject);
        }
    }
}
