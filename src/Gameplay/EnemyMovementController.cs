/*
 * Moves an enemy along a DOTween path from its gate to the end of the line, where it costs the
 * player health and returns to the pool. The tween's duration is fixed from the base speed. Slows,
 * boosts and stops act only through the tween's timeScale, which is recomputed every frame. Buff
 * changes from BuffsHolder update those inputs: slow buffs lower Speed, the boss buff adds
 * boostedSpeed, and ignore-slow buffs remove current slows and block new ones.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using GALDETRO.Core.Architecture;
using UnityEngine;
using Middle;

namespace Gameplay {
    public class EnemyMovementController : EnemyController
	{
        /// <summary>
        /// Buff keys grouped by effect; BuffsHolder_OnBuffValueChanged checks a changed key against
        /// each list, so one key can be in more than one.
        /// </summary>
        private readonly List<string> slowPercentageBuffs = new List<string> { BuffConstants.SlowCommon, BuffConstants.Freeze};
        private readonly List<string> boostSpeedBuffs = new List<string> { BuffConstants.Boss5 };
        private readonly List<string> ignoreSlowBuffs = new List<string> { BuffConstants.Boss5, BuffConstants.IgnoreSlowBuffs };

        [SerializeField]
        [Space]
        private OrderedEventDispatcher onFinishPath;

        public float Speed { get => speed; set => speed = value; }
        private float speed;
        public Tween Tween { get => tween; private set => tween = value; }
        private Tween tween;
        public float OriginSpeed { get => originSpeed; private set => originSpeed = value; }
        private float originSpeed;
        private float stopMovingTime;
        private float boostedSpeed;
        private bool ignoreSlowBuff;

        public override void Initialize() {
            base.Initialize();

            EnemyModel.BuffsHolder.OnBuffValueChanged += BuffsHolder_OnBuffValueChanged;
        }

        public override void OnAppear() {
            base.OnAppear();

            boostedSpeed = 0;
            Speed = EnemyModel.OrginalParameter.speed;
            OriginSpeed = EnemyModel.OrginalParameter.speed;
            stopMovingTime = 0;
            StartRun();
            // The completion callback is attached after StartRun has created the tween for this
            // run.
            Tween.OnComplete(OnMoveToEndPoint);
        }

        /// <summary>
        /// Keeps the longest pending stop rather than adding durations: stops of 2 then 1 leave 2.
        /// </summary>
        public void AddStopMovingTime(float duration) {
            if(this.stopMovingTime < duration) {
                this.stopMovingTime = duration;
            }
        }

        /// <summary>
        /// While slows are ignored, an added slow is skipped, but a removed slow still triggers a
        /// recompute.
        /// </summary>
        private void BuffsHolder_OnBuffValueChanged(string buffKey, bool added) {
            if (this.slowPercentageBuffs.Contains(buffKey)) {
                if (this.ignoreSlowBuff && added) {
                    //ignore change
                }
                else {
                    ApplySlowBuffs();
                }
            }

            if (this.boostSpeedBuffs.Contains(buffKey)) {
                ApplyBoostBuffs();
            }

            if (this.ignoreSlowBuffs.Contains(buffKey)) {
                ApplyIgnoreSlowBuffs();
            }
        }

        private void StartRun() {
            ignoreSlowBuff = false;
            LineManager.LineData line;
            if (EnemyModel.OrginalParameter.isBoss == true) {
                line = LineManager.Current.GetLine(EnemyModel.Gate, lineIndex: 0);
            }
            else {
                line = LineManager.Current.GetLine(EnemyModel.Gate, UnityEngine.Random.Range(0, Config.Instance.LineCount));
            }

            // Duration is length over speed, e.g. 20 units at 4 per second gives a 5 second path
            // at timeScale 1.
            float time = line.Length / Speed;

            Transform t = gameObject.transform;
            t.position = line.Position;
            Tween = t.DOPath(line.Path, time, PathType.CatmullRom, PathMode.TopDown2D).SetLookAt(0);
            
        }

        /// <summary>
        /// Scales the given path position by parentSpeed over OriginSpeed, then adds a random
        /// offset between 0 and randomPosition.
        /// </summary>
        public void MoveToPosition(float fullPos, float parentSpeed, float randomPosition) {
            Tween.fullPosition = fullPos * (parentSpeed / OriginSpeed);
            Tween.fullPosition+=UnityEngine.Random.Range(0, randomPosition);
            
        }

        private void OnMoveToEndPoint() {
            onFinishPath.Dispatch();
            if (EnemyModel.OrginalParameter.isBoss == true) {
                // A boss reaching the end costs 20 health, any other enemy 1.
                SingletonMonoBehaviour<GameplayManager>.Instance.DecreaseHealth(20);
            }
            else {
                SingletonMonoBehaviour<GameplayManager>.Instance.DecreaseHealth(1);
            }

            EnemyModel.ReturnPool();
        }

        private void ApplySlowBuffs() {
            float value = EnemyModel.BuffsHolder.GetBuffsValue(slowPercentageBuffs);
            // A total slow of 30 with OriginSpeed 5 gives 5 - 1.5 = 3.5; totals above 100 would go
            // negative and are clamped to 0.
            this.speed = OriginSpeed - OriginSpeed * value / 100;
            this.speed = Mathf.Clamp(this.speed, 0, 999999);
        }

        private void ApplyBoostBuffs() {
            this.boostedSpeed = EnemyModel.BuffsHolder.GetBuffsValue(boostSpeedBuffs);
        }

        private void ApplyIgnoreSlowBuffs() {
            // Any positive ignore value removes current slow buffs and blocks new ones; otherwise
            // slows are accepted again.
            if(EnemyModel.BuffsHolder.GetBuffsValue(ignoreSlowBuffs) > 0) {
                EnemyModel.BuffsHolder.RemoveBuffs(slowPercentageBuffs);
                this.ignoreSlowBuff = true;
            }
            else {
                this.ignoreSlowBuff = false;
            }
        }

        private void ApplySpeed() {
            if (stopMovingTime <= 0) { 
                // Speed 3.5 with no boost over a base of 5 gives timeScale 0.7; a boost of 1.5
                // would bring it back to 1.
                Tween.timeScale = (Speed + boostedSpeed) / EnemyModel.OrginalParameter.speed;
            }
            else {
                Tween.timeScale = 0;
            }
        }

        private void UpdateStopMovingTime() {
            // Counts down by frame time and stops at zero.
            stopMovingTime = Mathf.MoveTowards(stopMovingTime, 0, Time.deltaTime);
        }

        public void Update() {
            UpdateStopMovingTime();
            ApplySpeed();
        }
    }
}
