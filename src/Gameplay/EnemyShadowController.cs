/*
 * Keeps a shadow and a health bar following the enemy without taking on its rotation. Their
 * offsets are measured once in Awake, OnAppear detaches them from the hierarchy, and LateUpdate
 * places them at the cached position plus those offsets each frame. Enabling or disabling this
 * component shows or hides both with it.
 */
using UnityEngine;

namespace Gameplay {
    public class EnemyShadowController : EnemyController {
        public GameObject shadow;
        private Vector3 shadowOffset;

        public GameObject healthBar;
        private Vector3 healthBarOffset;
        
        private Transform shadowTransform;
        private Transform healthBarTransform;

        private void Awake() {
            this.shadowTransform = this.shadow.transform;
            this.healthBarTransform = this.healthBar.transform;

            this.shadowOffset = this.shadowTransform.position - this.transform.position;
            this.healthBarOffset = this.healthBarTransform.position - this.transform.position;
        }

        private void LateUpdate() {
            Vector3 desiredPosition;
            if(this.EnemyModel != null) {
                desiredPosition = this.EnemyModel.CachedPosition;
            }
            else {
                desiredPosition = transform.position;
            }

            shadowTransform.position = desiredPosition + this.shadowOffset;
            healthBarTransform.position = desiredPosition + this.healthBarOffset;
        }

        public override void OnAppear() {
            base.OnAppear();

            // Once detached, they no longer rotate with the enemy or follow its activation, which
            // is why OnEnable and OnDisable toggle them directly.
            this.shadowTransform.SetParent(null);
            this.healthBarTransform.SetParent(null);
        }

        public void OnDisable() {
            if(this.shadow != null) {
                this.shadow.SetActive(false);
            }

            if(this.healthBar != null) {
                this.healthBar.SetActive(false);
            }
        }

        public void OnEnable() {
            if (this.shadow != null) {
                this.shadow.SetActive(true);
            }

            if (this.healthBar != null) {
                this.healthBar.SetActive(true);
            }
        }
    }
}
