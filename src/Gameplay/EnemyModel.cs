/*
 * Central component of a pooled enemy: it collects the EnemyController components beneath it,
 * gives each a reference back to itself and drives their lifecycle. StartRun loads parameters for
 * the current game mode, registers the enemy as active, resets buffs and then calls each
 * controller's OnAppear. Dead pays out and plays death effects, while ReturnPool lets controllers
 * clean up, clears visuals and pushes the object back to the spawner. Damage picks ground or air
 * values, may double on a critical hit, and can start a timed shader tint guarded by a per-effect
 * flag.
 */
using DG.Tweening;
using Middle;
using MyCustom;
using Parameter;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    public class EnemyModel : CustomMonoBehaviour
    {
        private float minDistance = 0.1f;

        [Header ("Required components")]

        [SerializeField]
        private EnemyHealthController healthController;

        [SerializeField]
        private EnemyMovementController movementController;

        [SerializeField]
        private BuffsHolder buffsHolder;

        /// <summary>
        /// UpdateHealth and UpdateArmor scale the status bars along x to the remaining fraction,
        /// leaving y and z at 1.
        /// </summary>
        public Transform healthBarBg;

        public Transform healthBarStatus;

        public Transform armorBarBg;

        public Transform armorBarStatus;

        private Enemy enemy;

        [SerializeField]
        private EffectKey tailType;

        [SerializeField]
        private float tailSize;

        /// <summary>
        /// Set once a boss's low-health voice has played, so it plays only once per run;
        /// SetParameter clears it for the next spawn.
        /// </summary>
        private bool isDeathVoice = false;

        /// <summary>
        /// Static, so subscribers hear the death of every enemy instance; Dead raises it.
        /// </summary>
        public static event System.Action<EnemyModel> OnEnemyDied;

        Vector3 healthPos;

        /// <summary>
        /// One flag per shader effect. While a flag is set, its Play method does nothing, so
        /// repeated hits do not schedule extra stops.
        /// </summary>
        bool hasFxBurn = false;
        bool hasFxIce = false;
        bool hasFxBrighness = false;
        bool hasFxToxic = false;
        bool hasFxElectric = false;
        bool hasFxGlue = false;

        EffectsController tiresMarks;
        int slowPercent = 100;
        /// <summary>
        /// Returned by GetSpeedPercent and used to scale the tire-mark tail; at 100 the tail gets a
        /// factor of 1.
        /// </summary>
        float speedPercent = 100f;
        float slowTime = 0;
        private int level = 0;
        private int id = 0;
        private int gate = 0;

        /// <summary>
        /// Serialized but hidden so a list filled in the editor is kept; GetControllers searches
        /// the children only when this is null or empty.
        /// </summary>
        [HideInInspector]
        [SerializeField]
        private List<EnemyController> controllers;
        /// <summary>
        /// Refreshed from transform.position in Update and at the end of StartRun; damage messages,
        /// death effects and other components read this instead of the transform.
        /// </summary>
        private Vector3 cachedPosition;
        private int lastCachedPositionFramesCount;
        ElectricClearBuffEffectController effectElectric;

        /// <summary>
        /// Passed as the first Buff argument by SetSlow; nothing in this class assigns it, so it
        /// keeps its default of false.
        /// </summary>
        private bool isPositiveForEnemy;
        private BrightnessShaderValue brightnessShaderValue;

        /// <summary>
        /// Starts with an empty delegate so StartRun can raise it without a null check.
        /// </summary>
        public event Action OnStartRun = delegate { };
        public bool IsAir { get; set; }
        /// <summary>
        /// Casting truncates the float health toward zero.
        /// </summary>
        [Obsolete] public int CurrentHealth => (int)HealthController.CurrentHealth;
        public int Level { get => level; private set => level = value; }
        public int Id { get => id; private set => id = value; }
        public Enemy OrginalParameter { get => enemy; private set => enemy = value; }
        public int Gate { get => gate; private set => gate = value; }
        public BuffsHolder BuffsHolder { get => buffsHolder; private set => buffsHolder = value; }
        public EnemyMovementController MovementController { get => movementController; private set => movementController = value; }
        public EnemyHealthController HealthController { get => healthController; private set => healthController = value; }
        public Vector3 CachedPosition => cachedPosition;

        #region MONOBEHAVIOUR
        /// <summary>
        /// Controllers are wired once per object here, not on each reuse from the pool.
        /// </summary>
        public void Awake() {
            brightnessShaderValue = GetComponent<BrightnessShaderValue>();
            effectElectric = this.GetComponentInChildren<ElectricClearBuffEffectController>();

            GetControllers();
            InitializeControllers();
        }

        /// <summary>
        /// The position is cached before the health bar is updated, so code running later in the
        /// frame reads this frame's position.
        /// </summary>
        void Update()
        {
            UpdateCachedPosition();
            UpdateHealth();
        }

        private void UpdateCachedPosition() {
            cachedPosition = transform.position;
        }
        
        private void GetControllers() {
            if (controllers == null || controllers.Count == 0) {
                // The true argument includes inactive children, so controllers on disabled objects
                // are wired too.
                controllers = new List<EnemyController>(GetComponentsInChildren<EnemyController>(true));
            }
        }

        /// <summary>
        /// The reference back to the model is set before Initialize because controllers such as the
        /// movement controller use EnemyModel inside Initialize.
        /// </summary>
        private void InitializeControllers() {
            for (int i = 0; i < controllers.Count; i++) {
                var controller = controllers[i];
                controller.EnemyModel = this;

                controller.Initialize();
            }
        }

        /// <summary>
        /// Resets the shader, then clears every flag so the first hit after reuse can start its
        /// effect again. A stop callback still pending then finds its flag false and does nothing.
        /// </summary>
        void StopAllFx()
        {
            SetNormalFX();
            hasFxBurn = hasFxIce = hasFxBrighness = hasFxToxic = hasFxElectric = hasFxGlue = false;
        }

        /// <summary>
        /// Campaign reads parameters by id and level, and Endless also passes the current loop
        /// count. Any other mode leaves OrginalParameter as it was from the previous run.
        /// </summary>
        private void SetParameter(int id, int level)
        {
            switch (ModeManager.Instance.gameMode)
            {
                case GameMode.CampaignMode:
                    OrginalParameter = EnemyParameterManager.Instance.GetEnemyParameter(id, level);
                    break;
                case GameMode.EndlessMode:
                    OrginalParameter = EnemyParameterManager.Instance.GetEnemyParameterForEndlessMode(id, level, SingletonMonoBehaviour<EndlessModeManager>.Instance.loopAmount);
                    break;
            }

            // Decides whether ChangeHealth applies the air or the ground damage value.
            IsAir = OrginalParameter.isAir;

            isDeathVoice = false;
        }

        /// <summary>
        /// Parameters must be loaded before controllers' OnAppear, because they copy speed, drop
        /// values and so on from OrginalParameter.
        /// </summary>
        public void StartRun(int id, int level, int gate) {
            this.Level = level;
            this.Id = id;
            this.Gate = gate;

            SetParameter(id, level);
            // Dead and ReturnPool remove it from this list again.
            GameData.Instance.listActiveEnemy.Add(this);

            EnemySoundManager.Current.BossSpawn(OrginalParameter.isBoss, Id);

            StartAttachTail();

            // Buffs are cleared before controllers appear, so a reused enemy starts without slows
            // or boosts left from its previous run.
            buffsHolder.ResetBuffs();
            OnStartRun();
            
            for (int i = 0; i < controllers.Count; i++) {
                controllers[i].OnAppear();
            }
            // Movement's OnAppear moves the transform to the start of its path, so the cache is
            // refreshed here instead of waiting for the next Update.
            UpdateCachedPosition();
        }

        public int GetSpeedPercent()
        {
            return (int)speedPercent;
        }

        /// <summary>
        /// slowTime is in milliseconds and becomes seconds, e.g. 1500 gives 1.5. A zero percent
        /// returns early and adds no buff.
        /// </summary>
        public void SetSlow(string buffKey, int slowTime, int slowPercent) {
            if (slowPercent == 0) {
                return;
            }

            this.BuffsHolder.AddBuff(buffKey, new Buff(isPositiveForEnemy, slowPercent, slowTime / 1000.0f), BuffStackLogic.ChooseMax, BuffStackLogic.ChooseMax);
        }

        /// <summary>
        /// Air enemies take damageAir and others take damageRound. With criticalStrikeChance 30, a
        /// roll of 0 to 29 doubles the damage, e.g. 40 becomes 80, and a pooled message shows -80
        /// at the cached position marked as critical. A chance of zero or less skips the roll.
        /// </summary>
        public void ChangeHealth(int damageRound, int damageAir, int criticalStrikeChance = 0) {
            int damageAmount = 0;
            if (IsAir) {
                damageAmount = damageAir;
            }
            else {
                damageAmount = damageRound;
            }

            if (criticalStrikeChance > 0 && UnityEngine.Random.Range(0, 100) < criticalStrikeChance) {
                damageAmount *= 2;
                BloodMsgController bloodMsg = SingletonMonoBehaviour<PoolBloodMsgController>.Instance.Get();
                bloodMsg.Init(CachedPosition, -damageAmount, true);
            }

            HealthController.ReduceHealth(damageAmount);
        }

        /// <summary>
        /// Forwards DamageFXType.None, which PlayDamageFX ignores, so no tint is shown.
        /// </summary>
        public void ProcessDamage(string buffKey, int damageRound, int damageAir, int speedPercent, int timeSlow, int criticalStrikeChance = 0) {
            ProcessDamage(buffKey, damageRound, damageAir, speedPercent, timeSlow, DamageFXType.None, criticalStrikeChance);
        }

        /// <summary>
        /// Health is changed first, then the slow is applied, then the tint plays with an
        /// activation time of 1 second.
        /// </summary>
        public void ProcessDamage(string slowBuffKey, int damageRound, int damageAir, int speedPercent, int timeSlow, DamageFXType damageFXType, int criticalStrikeChance = 0) {
            ChangeHealth(damageRound, damageAir, criticalStrikeChance);
            SetSlow(slowBuffKey, timeSlow, speedPercent);

            PlayDamageFX(damageFXType, 1f);
        }

        /// <summary>
        /// Adds the parameter's value to money and leaves the active list. It then spawns an
        /// explosion, sound and a randomly rotated smudge, and shakes the camera for bosses. It
        /// does not return the object to the pool; ReturnPool does that separately.
        /// </summary>
        public void Dead() {
            GameData.Instance.Money += OrginalParameter.value;
            GameData.Instance.listActiveEnemy.Remove(this);

            GameObject enemydeath = SingletonMonoBehaviour<SpawnEnemyExplosionController>.Instance.Get();
            enemydeath.gameObject.transform.position = CachedPosition;

            EnemySoundManager.Current.PlayDeadEfx(OrginalParameter.isBoss, Id);

            EffectsController mark = SingletonMonoBehaviour<EffectSpawner>.Instance.Spawn(EffectKey.Smudge1, CachedPosition);
            mark.transform.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(0, 360));

            if (OrginalParameter.isBoss) {
                SingletonMonoBehaviour<CameraController>.Instance.ShakeBig();
            }

            if (effectElectric != null) {
                effectElectric.ReturnToPool();
            }

            // Raised last, after the reward and effects are done.
            OnEnemyDied?.Invoke(this);
        }

        /// <summary>
        /// Controllers clean up first, then tints and the tail are stopped.
        /// </summary>
        public void ReturnPool()
        {
            for (int i = 0; i < controllers.Count; i++) {
                controllers[i].OnReturnPool();
            }

            StopAllFx();
            StopTail();
            // to work with dotween in the next round
            transform.DOKill();
           // Repeated here for enemies that reach the end of the path without dying; Remove on an
           // item not in the list just returns false.
           GameData.Instance.listActiveEnemy.Remove(this);
            // The pool is keyed by the parameter id, not by the id passed to StartRun.
            SpawnEnemy.Current.Push(this, OrginalParameter.id);
        }

        /// <summary>
        /// The bar's x scale is the health fraction, e.g. 250 of 1000 gives 0.25; a maximum of zero
        /// skips scaling so nothing divides by zero. A boss at or below a tenth of its maximum
        /// plays its death voice once.
        /// </summary>
        public void UpdateHealth()
        {
            float currentHealth = HealthController.CurrentHealth;
            if (enemy.health > 0) {
                healthBarStatus.localScale = new Vector3(currentHealth / enemy.health, 1, 1);
            }

            if (enemy.isBoss && (currentHealth <= enemy.health / 10) && !isDeathVoice) {
                isDeathVoice = true;
                EnemySoundManager.Current.BossDeathVoice(Id);
            }
        }

        /// <summary>
        /// With no starting armor, the bar collapses to zero scale; otherwise x is current armor
        /// over original armor.
        /// </summary>
        public void UpdateArmor()
        {
            float originArmor = HealthController.OriginArmor;
            float currentArmor = HealthController.CurrentArmor;
            if (this.OrginalParameter.health > 0) {
                if (originArmor != 0) {
                    armorBarStatus.localScale = new Vector3(currentArmor / originArmor, 1, 1);
                }
                else {
                    armorBarStatus.localScale = Vector3.zero;
                }
            }
            
            // The background is reset to identity rotation so the bar stays level while the enemy
            // turns along its path.
            armorBarBg.rotation = Quaternion.identity;
        }

        public void ResetArmorBar()
        {
            // Zero width on x only; y and z stay 1 so a later UpdateArmor only has to set x.
            armorBarStatus.localScale = new Vector3(0, 1, 1);
        }

        /// <summary>
        /// Only enemies with the CarTires tail get tire marks, which follow this transform, scaled
        /// by speedPercent over 100.
        /// </summary>
        void StartAttachTail()
        {
            if (tailType != EffectKey.CarTires) return;
            tiresMarks = SingletonMonoBehaviour<EffectSpawner>.Instance.Spawn(EffectKey.CarTires);

            tiresMarks.GetComponent<CareTiresController>().Init(transform, speedPercent / 100);
        }

        void StopTail()
        {
            // Unity's object test is false for null and for destroyed objects alike.
            if (tiresMarks)
            {
                tiresMarks.GetComponent<CareTiresController>().Stop();
                tiresMarks = null;
            }
        }
        #endregion
        #region FX
        /// <summary>
        /// Yellow tint at brightness 2, stopped after activationTime. Without a
        /// BrightnessShaderValue no stop is scheduled, so the flag stays set until StopAllFx or
        /// StopDamageFX.
        /// </summary>
        private void PlayFXBurning(float activationTime = 1) {
            if (hasFxBurn == false) {
                hasFxBurn = true;
                BrightnessShaderValue bsv = brightnessShaderValue;
                if (bsv) {
                    bsv.SetMaterialColorValue(new UnityEngine.Color(255 / 255f, 227 / 255f, 0f));
                    bsv.SetMaterialBrightnessValue(2f);

                    CustomInvoke(StopFXBurning, activationTime);
                }
            }
        }
        /// <summary>
        /// Restores white at brightness 1 directly, the same values SetNormalFX uses.
        /// </summary>
        private void StopFXBurning() {
            if (hasFxBurn) {
                hasFxBurn = false;
                BrightnessShaderValue bsv = brightnessShaderValue;
                if (bsv) {
                    bsv.SetMaterialColorValue(UnityEngine.Color.white);
                    bsv.SetMaterialBrightnessValue(1f);
                }
            }
        }

        /// <summary>
        /// The stop is scheduled 1 second later, whatever activation time PlayDamageFX received.
        /// </summary>
        private void PlayFXIce() {
            if (hasFxIce == false) {
                hasFxIce = true;
                BrightnessShaderValue bsv = brightnessShaderValue;
                if (bsv) {
                    bsv.SetMaterialColorValue(new UnityEngine.Color(113 / 255f, 230 / 255f, 1f));
                    bsv.SetMaterialBrightnessValue(1.5f);

                    CustomInvoke(StopFXIce, 1f);
                }
            }
        }
        private void StopFXIce() {
            if (hasFxIce) {
                hasFxIce = false;

                SetNormalFX();
            }
        }

        private void PlayFXFireRed() {
        }
        private void StopFXFireRed() {
        }

        private void PlayFXFireBlue() {
        }
        private void StopFXFireBlue() {
        }

        /// <summary>
        /// Raises brightness only and keeps whatever color is currently set.
        /// </summary>
        private void PlayFXBrightness() {
            if (hasFxBrighness == false) {
                hasFxBrighness = true;
                BrightnessShaderValue bsv = brightnessShaderValue;
                if (bsv) {
                    bsv.SetMaterialBrightnessValue(2f);

                    CustomInvoke(StopFXBrightness, 1f);
                }
            }
        }
        private void StopFXBrightness() {
            if (hasFxBrighness) {
                hasFxBrighness = false;

                SetNormalFX();
            }
        }

        /// <summary>
        /// The stop is scheduled 2 seconds later, not after activationTime.
        /// </summary>
        private void PlayFXToxic(float activationTime = 2) {
            if (hasFxToxic == false) {
                hasFxToxic = true;
                BrightnessShaderValue bsv = brightnessShaderValue;
                if (bsv) {
                    bsv.SetMaterialColorValue(new UnityEngine.Color(69 / 255f, 1, 71 / 255f));
                    bsv.SetMaterialBrightnessValue(2f);

                    CustomInvoke(StopFXToxic, 2f);
                }
            }
        }
        private void StopFXToxic() {
            if (hasFxToxic) {
                hasFxToxic = false;

                SetNormalFX();
            }
        }

        /// <summary>
        /// Like toxic, the stop is scheduled 2 seconds later regardless of activationTime.
        /// </summary>
        private void PlayFXGlue(float activationTime = 1) {
            if (hasFxGlue == false) {
                hasFxGlue = true;
                BrightnessShaderValue bsv = brightnessShaderValue;
                if (bsv) {
                    bsv.SetMaterialColorValue(new UnityEngine.Color(236 / 255f, 234 / 255f, 158 / 255f));
                    bsv.SetMaterialBrightnessValue(2f);

                    CustomInvoke(StopFXGlue, 2f);
                }
            }
        }

        private void StopFXGlue() {
            if (hasFxGlue) {
                hasFxGlue = false;

                SetNormalFX();
            }
        }

        /// <summary>
        /// Dark grey tint at normal brightness, stopped after activationTime.
        /// </summary>
        private void PlayFXElectricBlack(float activationTime = 1) {
            if (hasFxElectric == false) {
                hasFxElectric = true;
                BrightnessShaderValue bsv = brightnessShaderValue;
                if (bsv) {
                    bsv.SetMaterialColorValue(new UnityEngine.Color(77 / 255f, 77 / 255f, 77 / 255f));
                    bsv.SetMaterialBrightnessValue(1f);

                    CustomInvoke(StopFXElectricBlack, activationTime);
                }
            }
        }

        private void StopFXElectricBlack() {
            if (hasFxElectric) {
                hasFxElectric = false;

                SetNormalFX();
            }
        }

        /// <summary>
        /// All tints share one material, so stopping any one effect resets the color even if
        /// another effect's flag is still set.
        /// </summary>
        private void SetNormalFX() {
            if (brightnessShaderValue) {
                brightnessShaderValue.SetMaterialColorValue(UnityEngine.Color.white);
                brightnessShaderValue.SetMaterialBrightnessValue(1f);
            }
        }

        /// <summary>
        /// None and values without a case fall to default and show nothing.
        /// </summary>
        public void PlayDamageFX(DamageFXType damageFxType, float activationTime = 1) {
            switch (damageFxType) {
                case DamageFXType.Burning:
                    PlayFXBurning(activationTime);
                    break;
                case DamageFXType.Ice:
                    PlayFXIce();
                    break;
                case DamageFXType.FireRed:
                    PlayFXFireRed();
                    break;
                case DamageFXType.FireBlue:
                    PlayFXFireBlue();
                    break;
                case DamageFXType.Brightness:
                    PlayFXBrightness();
                    break;
                case DamageFXType.Toxic:
                    PlayFXToxic(activationTime);
                    break;
                case DamageFXType.ElectricBlack:
                    PlayFXElectricBlack(activationTime);
                    break;
                case DamageFXType.Glue:
                    PlayFXGlue(activationTime);
                    break;
                default:
                    break;
            }
        }

        public void StopDamageFX(DamageFXType damageFxType) {
            switch (damageFxType) {
                case DamageFXType.Burning:
                    StopFXBurning();
                    break;
                case DamageFXType.Ice:
                    StopFXIce();
                    break;
                case DamageFXType.FireRed:
                    StopFXFireRed();
                    break;
                case DamageFXType.FireBlue:
                    StopFXFireBlue();
                    break;
                case DamageFXType.Brightness:
                    StopFXBrightness();
                    break;
                case DamageFXType.Toxic:
                    StopFXToxic();
                    break;
                case DamageFXType.ElectricBlack:
                    StopFXElectricBlack();
                    break;
                case DamageFXType.Glue:
                    StopFXGlue();
                    break;
            }
        }
        #endregion
    }
}
