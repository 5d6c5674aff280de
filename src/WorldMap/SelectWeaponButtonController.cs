/*
 * Handles one special-weapon button. Start checks the lock state and, when the weapon is unlocked,
 * replays a saved selection. A single selected-weapon slot holds the choice: picking a weapon
 * while another fills the slot makes that slot leave first, then selects after 1.2× the delay it
 * returns. isSelectingComplete and the disabled colliders block new clicks until the slot reports
 * back through OnSelctedComplete or OnReturnComplete. A locked weapon offers to open the shop, and
 * all weapons in the group recheck their lock state once it closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Gameplay;
using Parameter;
using DG.Tweening;
using Middle;

namespace WorldMap
{
    public class
        SelectWeaponButtonController : ButtonController
    {
        /// <summary>
        /// Picks the weapon's parameters and saved key. SelectWeapon also passes it to the skill
        /// group as a list index.
        /// </summary>
        public int id;

        public GameObject icon;

        public GameObject coolDownTime;

        public GameObject lockIcon;

        const string KEY_AUTO_SELECT_WEAPON = "KEY_AUTO_SELECT_WEAPON";

        const int UnSelectValue = -1;

        [NonSerialized]
        public bool isSelected;

        bool isUnlock;

        Parameter.Weapon weaponInfo;

        /// <summary>
        /// Cleared by a click that starts a select or return, and set again by OnSelctedComplete or
        /// OnReturnComplete. While it is false, clicks are ignored and colliders stay off.
        /// </summary>
        bool isSelectingComplete = true;

        Color normalColor = Color.white;

        Color selectedColor = new Color(1f, 1f, 1f, 0.3f);

        [SerializeField]
        List<Collider> buttonColliders = new List<Collider>();

        void Start()
        {
            Init();
        }

        void EnableButtonColliders()
        {
            // Leaves the colliders off while a selection is still in progress.
            if (!isSelectingComplete)
            {
                return;
            }

            foreach (var button in this.buttonColliders)
            {
                button.enabled = true;
            }
        }

        void DisableButtonColliders()
        {
            foreach (var button in this.buttonColliders)
            {
                button.enabled = false;
            }
        }

        public void OnEnable()
        {
            SetValue();
        }

        private void SetValue()
        {
            this.weaponInfo = Parameter.WeaponParameter.Instance.GetWeapon(id);
            // Milliseconds become seconds before the buff is applied; 5000 ms gives 5 s, shown as
            // "5s" if no buff changes it.
            float coolDownSeconds = Parameter.WeaponParameter.Instance.GetWeaponCooldownTimeMiliSecond(id) / 1000f;

            coolDownSeconds = WeaponChooseController.ApplyBuffToReloadTime(coolDownSeconds);

            this.coolDownTime.GetComponent<UILabel>().text = coolDownSeconds.ToString() + "s";
        }

        public void Init()
        {
            CheckLockStatus();

            if (isUnlock)
            {
                AutoSelect();
            }
        }

        public override void OnClick()
        {
            base.OnClick();

            // The lock check comes before the in-progress check, so a locked weapon shows the shop
            // prompt even while another selection is pending.
            if (!isUnlock)
            {
                AskForUnlockWeapon();
                return;
            }

            if (!isSelectingComplete)
            {
                return;
            }

            // The colliders go off before the move starts so rapid taps cannot start a second one.
            DisableButtonColliders();

            OnSelected();
            if (this.isSelected)
            {
                GetBack();
            }
            else
            {
                if (!SingletonMonoBehaviour<MapLevelGroupManager>.Instance.specialWeaponSelectedButtonController.GetSelectedStatus())
                {
                    SelectWeapon();
                }
                else
                {
                    // Leave returns how long the current weapon takes to leave; the 1.2 factor
                    // adds margin, so 0.5 s becomes 0.6 s.
                    float delayTime = SingletonMonoBehaviour<MapLevelGroupManager>.Instance.specialWeaponSelectedButtonController.Leave();
                    CustomInvoke(SelectWeapon, delayTime * 1.2f);
                }
            }
            isSelectingComplete = false;
        }

        void AskForUnlockWeapon()
        {
            System.Action<bool> callback = (bool yes) =>
            {
                if (yes)
                {
                    this.OpenShopToUnlockWeapon();
                }
            };
            GALDETRO.Core.Architecture.MonoBehaviourSingleton<GALDETRO.Core.ApplicationEntry>.Instance.Service.MessagePopup.ShowMessage("Notice", "You have not unlocked this item yet.\nDo you want to open shop?", "Yes", "No", true, callback);
        }

        private void OpenShopToUnlockWeapon()
        {
            GALDETRO.Core.Architecture.MonoBehaviourSingleton<GALDETRO.Core.ApplicationEntry>.Instance.Service.Shop.ShopClosed += this.Shop_ShopClosed;
            GALDETRO.Core.Architecture.MonoBehaviourSingleton<GALDETRO.Core.ApplicationEntry>.Instance.Service.Shop.ShowShop(GALDETRO.Core.ShopTab.Weapon);
        }

        void Shop_ShopClosed()
        {
            // Unsubscribes first so the handler runs once per shop visit. The Unity null check
            // skips the refresh if this button was destroyed while the shop was open.
            GALDETRO.Core.Architecture.MonoBehaviourSingleton<GALDETRO.Core.ApplicationEntry>.Instance.Service.Shop.ShopClosed -= this.Shop_ShopClosed;
            if (this == null)
            {
                return;
            }
            UpdateStatusAllWeapon();
            Debug.Log("update hien thi weapon!");
        }

        void UpdateStatusAllWeapon()
        {
            this.GetComponentInParent<SelectSkillGroupController>().UpdateLockStatusAllWeapon();
        }

        void SelectWeapon()
        {
            // The icon and cooldown label are cloned under the same parent with the same position
            // and scale, so the copies start exactly over the originals.
            Transform iconTmp = Transform.Instantiate(icon.transform);
            iconTmp.transform.position = icon.transform.position;
            iconTmp.transform.parent = icon.transform.parent;
            iconTmp.transform.localScale =  icon.transform.localScale;

            Transform coolDownTimeTmp = Transform.Instantiate(coolDownTime.transform);
            coolDownTimeTmp.transform.position = coolDownTime.transform.position;
            coolDownTimeTmp.transform.parent = coolDownTime.transform.parent;
            coolDownTimeTmp.transform.localScale = coolDownTime.transform.localScale;


            SingletonMonoBehaviour<MapLevelGroupManager>.Instance.specialWeaponSelectedButtonController.OnSelected(iconTmp, coolDownTimeTmp, this.transform, this.id);
            this.SelectedView();
            this.isSelected = true;
            Gameplay.GameData.Instance.WeaponId = id;

            // Saves under this weapon's own key; any non-negative value makes AutoSelect reselect
            // it on the next Init.
            PlayerPrefs.SetInt(KEY_AUTO_SELECT_WEAPON + this.id, this.id);

            ButtonEffectInOut();

            SingletonMonoBehaviour<MapLevelGroupManager>.Instance.selectSkillGroupController.OnChildSelected(this.id);
        }

        /// <summary>
        /// Clicking the selected-weapon slot sends the weapon back. The key is set to unselected
        /// now, and OnReturnComplete deletes it later.
        /// </summary>
        void GetBack()
        {
            this.isSelected = false;
            SingletonMonoBehaviour<MapLevelGroupManager>.Instance.specialWeaponSelectedButtonController.OnClick();

            PlayerPrefs.SetInt(KEY_AUTO_SELECT_WEAPON + this.id, UnSelectValue);
        }

        public void SelectedView()
        {
            this.icon.GetComponent<UISprite>().color = this.selectedColor;
            this.coolDownTime.GetComponent<UILabel>().color = this.selectedColor;
        }       

        public void NormalView()
        {
            this.icon.GetComponent<UISprite>().color = this.normalColor;
            this.coolDownTime.GetComponent<UILabel>().color = this.normalColor;
        }

        public void OnReturnComplete()
        {
            this.NormalView();
            this.transform.DOKill();
            ButtonEffectOutIn();            
            isSelected = false;
            // Deleting the key makes later reads fall back to their default, which AutoSelect
            // treats as unselected.
            PlayerPrefs.DeleteKey(KEY_AUTO_SELECT_WEAPON + this.id);
            isSelectingComplete = true;
            EnableButtonColliders();
        }

        public void OnSelctedComplete()
        {
            isSelectingComplete = true;
            EnableButtonColliders();
        }

        void AutoSelect()
        {
            int weaponIdSelectedBefore = PlayerPrefs.GetInt(KEY_AUTO_SELECT_WEAPON + this.id, UnSelectValue);

            // Uses a fixed delay of 9 × 0.15 = 1.35 s before replaying the click.
            if(weaponIdSelectedBefore >= 0)
            {
                float deltaTime = 0.15f;
                float delayTime = (9) * deltaTime;
                Invoke("OnClick", delayTime);
            }
        }

        public void CheckLockStatus()
        {
            isUnlock = MiddleDelivery.Instance.GetUnlockWeaponStatus(this.id);

            // A test setting overrides the saved unlock state and unlocks every weapon.
            if (Singleton<TestConfig>.Instance.UnlockAllWeapons)
            {
                isUnlock = true;
            }

            // An unlocked weapon that is selected stays faded. A locked weapon is faded, then
            // blackened with a padlock by Locked.
            if (isUnlock)
            {                
                NormalView();
                Unlocked();
                if (isSelected)
                {
                    SelectedView();
                }
            }
            else
            {
                SelectedView();
                Locked();
            }
        }

        void Locked()
        {
            // Without a lockIcon, a locked weapon is only faded.
            if (null != this.lockIcon)
            {
                this.lockIcon.SetActive(true);
                this.icon.GetComponent<UISprite>().color = Color.black;
            }
        }

        void Unlocked()
        {
            if (null != this.lockIcon)
            {
                this.lockIcon.SetActive(false);
                this.icon.GetComponent<UISprite>().color = Color.white;
            }
        }


        void ButtonEffectOutIn()
        {
            Sequence tween = DOTween.Sequence();
            tween.Append(transform.DOScale(1.2f, 0.1f));
            tween.Append(transform.DOScale(1, 0.1f));
        }

        void ButtonEffectInOut()
        {
            Sequence tween = DOTween.Sequence();
            tween.Append(transform.DOScale(0.8f, 0.1f));
            tween.Append(transform.DOScale(1f, 0.1f));
        }

        public void Reload()
        {
            CheckLockStatus();
        }

        public void CenterOnList()
        {
            // Adds NGUI's UICenterOnChild to this button for half a second, then removes it
            // through CustomInvoke.
            this.gameObject.AddComponent<UICenterOnChild>();
            CustomInvoke(RemoveUICenterOnChild, 0.5f);
        }

        void RemoveUICenterOnChild()
        {
            Destroy(this.gameObject.GetComponent<UICenterOnChild>());
        }

        void OnSelected()
        {
            // Uses weaponInfo loaded in OnEnable; weapon 2, for example, shows "sw_thumbnail_2".
            string weaponImageSource = "sw_thumbnail_" + weaponInfo.id;
            string decription = weaponInfo.decription;
            string tmpName = weaponInfo.name;
            MapLevelPopupController.Instance.weaponInfomationController.SetValue(weaponImageSource, tmpName, decription);
        }
    }
}
