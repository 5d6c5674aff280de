/*
 * Handles placement of the neutralizing device special weapon through global mouse events. On
 * mouse down, if the weapon choice allows use, it appears and then follows the cursor while the
 * button is held, once moving has been enabled. On release it reports the use and plays a looping
 * spin animation for about its configured life. It then plays a short closing animation, spawns
 * the NeutralizingDeviceAction effect at its position and hides itself. The range and timing
 * values are read in Start from WeaponParameter.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using System.Collections.Generic;
using Parameter;
using System;
using UnityEngine.UI;

namespace Gameplay
{
    public class NeutralizingDeviceController : SpecialWeaponController
    {
        /// <summary>
        /// Moving is the only state in which mouse-stay events move the device; Attacking and Hide
        /// stop it from following the cursor.
        /// </summary>
        enum Status
        {
            Hide,
            Attacking,
            Moving,
        }

        [SerializeField]
        GameObject gravityFieldEffectPrefab;

        bool isCanUse;
        bool isCanMove;
        SkeletonAnimation skeletonAnimation;
        float timeLife;
        Status status;
        GameObject effect;

        [SerializeField] private float radiusPerScale = 1f;
        private float activationTime = 1f;
        private float aoe = 1f;
        private float cooldownIncreaseTime = 10000;

        void Awake()
        {
            skeletonAnimation = GetComponent<SkeletonAnimation>();
        }

        public void Start()
        {
            RegistryEvent();
            SetValue();
        }

        private void SetValue()
        {
            int id = (int)SpecialWeaponType.NeutralizingDevice;
            // Range is divided by 100 into world units, so 150 becomes 1.5. The three times are
            // given in milliseconds and converted to seconds.
            aoe = WeaponParameter.Instance.GetWeaponRange(id) / 100f;
            cooldownIncreaseTime = WeaponParameter.Instance.GetWeaponCooldownIncreaseTime(id) / 1000f;
            activationTime = WeaponParameter.Instance.GetWeaponActivationTime(id) / 1000f;
            timeLife = WeaponParameter.Instance.GetWeaponBeforeActiveTime(id) / 1000f;
        }

        void RegistryEvent()
        {
            SingletonMonoBehaviour<MouseClickController>.Instance.onMouseClickEvent += InstanceOnMouseClickEvent;
            SingletonMonoBehaviour<MouseClickController>.Instance.onMouseDownEvent += InstanceOnMouseDownEvent;
            SingletonMonoBehaviour<MouseClickController>.Instance.onMouseStayEvent += InstanceOnMouseStayEvent;
            SingletonMonoBehaviour<MouseClickController>.Instance.onMouseUpEvent += InstanceOnMouseUpEvent;
        }

        void InstanceOnMouseDownEvent()
        {
            // The action is scheduled through CustomInvoke with a one-frame delay rather than run
            // inside the event.
            CustomInvoke(OnMouseDownAction, Time.deltaTime);
        }

        void InstanceOnMouseStayEvent()
        {
            if (isCanMove && status == Status.Moving)
            {
                UpdateMoving();
            }
        }

        void InstanceOnMouseUpEvent()
        {
            if (isCanUse)
            {
                SingletonMonoBehaviour<WeaponChooseController>.Instance.OnUsedGravityField();
                RunAnimation();
            }
        }

        void RunAnimation()
        {
            status = Status.Attacking;
            var animations = skeletonAnimation.skeletonDataAsset.GetSkeletonData(true).animations;
            Spine.Animation[] animationArray = new Spine.Animation[animations.Count];
            animations.CopyTo(animationArray);
            float timeAnimation = animationArray[0].duration;
            // Counts whole loops of the first skeleton animation that fit into the life time less
            // half a loop. For example, with a life of 3 s and a 1 s animation, (3 - 0.5) / 1
            // truncates to 2, so the closing animation starts after 2 s.
            int loopCount = (int)((timeLife - timeAnimation / 2f) / timeAnimation);
            skeletonAnimation.state.SetAnimation(0, "Xoay", true);
            CustomInvoke(RunSmallerAnimationSkeleton, loopCount * timeAnimation);
        }

        void RunSmallerAnimationSkeleton()
        {
            skeletonAnimation.state.SetAnimation(0, "nho", false);
            // The effect spawns one second after the closing animation starts.
            CustomInvoke(CreateFieldAndHide, 1);
        }

        void CreateFieldAndHide()
        {
            CreateField();
            Hide();
        }

        void InstanceOnMouseClickEvent()
        {
            InstanceOnMouseUpEvent();
        }

        void OnMouseDownAction()
        {
            UpdateStatus();
            if (isCanUse)
            {

                Appear();
                SingletonMonoBehaviour<CanvasController>.Instance.groupChooseController.Hide();
            }
        }

        void UpdateStatus()
        {
            isCanUse = SingletonMonoBehaviour<WeaponChooseController>.Instance.IsCanUsed();
        }

        public void EnableMoving()
        {
            isCanMove = true;
        }

        void UpdateMoving()
        {
            status = Status.Moving;
            var cameraPosition = Camera.main.transform.position;
            // A screen-to-world depth of minus the camera's z places the point on the z = 0 plane
            // when the camera sits at negative z.
            Vector3 move = new Vector3(Input.mousePosition.x, Input.mousePosition.y, -cameraPosition.z);
            var worldPoint = Camera.main.ScreenToWorldPoint(move);
            transform.position = worldPoint;
        }


        public void Hide()
        {
            status = Status.Hide;
            // Before deactivation it is parked off to the side, cleared of animation tracks and
            // reset to its setup pose, ready for the next Appear.
            transform.position = new Vector3(10f, 10f);
            gameObject.SetActive(false);
            skeletonAnimation.state.ClearTracks();
            skeletonAnimation.skeleton.SetToSetupPose();
        }

        public void Appear()
        {
            status = Status.Moving;
            gameObject.SetActive(true);
        }

        void Resize(float radius)
        {
            transform.localScale = Vector3.one * (radius / radiusPerScale);
        }

        void CreateField()
        {
            effect = GameObject.Instantiate(gravityFieldEffectPrefab);
            effect.GetComponent<NeutralizingDeviceAction>().Init(transform.position, activationTime, cooldownIncreaseTime, aoe);
        }

        public void Reload()
        {
            // Stops pending coroutines and destroys any spawned effect before hiding, so nothing
            // from the previous use survives a reload.
            StopAllCoroutines();
            if (effect)
            {
                Destroy(effect);
            }
            Hide();
        }
    }
}
