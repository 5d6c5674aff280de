/*
 * Handles one tower button in the tower picker. Init loads the tower's parameters, works out its
 * lock state and replays a selection saved in PlayerPrefs. Clicking a normal tower clones its icon
 * and price into a free slot of the selected-tower group and saves the slot index. Clicking a
 * selected tower tells its slot to leave. Clicking a locked tower offers to open the shop, and
 * after the shop closes every tower in the group rechecks its lock state. Status picks the view
 * colours, and isSelected blocks clicks while a move is in flight.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Middle;
using GALDETRO.Core;

namespace WorldMap
{
    public class SelectTowerButtonController : ButtonController
    {
        /// <summary>
        /// Set to Selected when the tower moves into a slot and back to Normal by OnReturnComplete.
        /// UpdateStatus resets it to Normal or Locked.
        /// </summary>
        public Status status;

        /// <summary>
        /// Init and InitEditor give id and towerId the same value. id keys the PlayerPrefs entries
        /// and RefreshTowerInfo, while towerId drives the unlock check and the slot selection.
        /// </summary>
        public int id;

        public int towerId;

        /// <summary>
        /// Saved by MoveBack when the tower leaves its slot; AutoSelect treats any value outside
        /// the slot range, including this one, as unselected.
        /// </summary>
        const int UnSelectValue = -1;

        const string KEY_AUTO_SELECT_TOWER = "KEY_AUTO_SELECT_TOWER";

        [SerializeField]
        UISprite towerIcon;

        [SerializeField]
        UISprite lockIcon;

        [SerializeField]
        UISprite airIcon;

        [SerializeField]
        UILabel towerPrice;

        /// <summary>
        /// Filled by MoveToSelected through the out parameter and cleared by UnSelect.
        /// </summary>
        [HideInInspector]
        public TowerSelectedButtonController slotSelected;

        Parameter.Tower towerInfo;

        UISprite image;

        private bool locked;

        private bool hasFreeSlot;

        /// <summary>
        /// Set when a move into a slot starts and cleared by OnMoveComplete or OnReturnComplete;
        /// OnClick ignores clicks while it is true.
        /// </summary>
        private bool isSelected;

        private bool isAttackAir;



        float deltaTime = 0.3f;

        Color normalColor = Color.white;

        /// <summary>
        /// An alpha of 0.15 fades a tower that is already in a slot, and LockedView reuses it.
        /// </summary>
        Color selectedColor = new Color(1f, 1f, 1f, 0.15f);

        void Awake()
        {
            image = GetComponent<UISprite>();
        }

        /// <summary>
        /// Only locked towers recheck, so a selected tower keeps its state. The shop-close path
        /// calls this to pick up newly unlocked towers.
        /// </summary>
        internal void Reload()
        {
            if (this.status == Status.Locked)
            {
                UpdateStatus();
            }
        }

        /// <summary>
        /// Restores the normal look and drops the slot reference; the saved slot index in
        /// PlayerPrefs is left untouched.
        /// </summary>
        void UnSelect()
        {
            this.status = Status.Normal;
            View();
            this.isSelected = false;
            this.slotSelected = null;
        }

        public override void OnClick()
        {
            base.OnClick();

            // OnSelected runs before any checks, so the info panel and marker update even for
            // locked towers or while a move is in flight.
            OnSelected();

            if (isSelected)
            {
                return;
            }

            switch (this.status)
            {
                case Status.Normal:
                    // A normal tower only moves when the group still has a free slot; otherwise
                    // the click just shows its info.
                    hasFreeSlot = !SingletonMonoBehaviour<MapLevelGroupManager>.Instance.towerSlectedGroupController.FullSlot();
                    if (hasFreeSlot)
                    {
                        this.status = Status.Selected;
                        MoveToSelected();
                        this.isSelected = true;
                        View();
                    }                    
                    break;

                case Status.Selected:
                    // The slot handles the return, and status stays Selected until
                    // OnReturnComplete resets it.
                    this.slotSelected.Leave();
                    break;

                case Status.Locked:

                    AskToUnlockTower();

                    break;
            }
        }

        void AskToUnlockTower()
        {
            // Opens the shop only when the player answers Yes.
            System.Action<bool> callback = (bool yes) =>
            {
                if (yes)
                {
                    this.OpenShopToUnlockTower();
                }
            };
            GALDETRO.Core.Architecture.MonoBehaviourSingleton<GALDETRO.Core.ApplicationEntry>.Instance.Service.MessagePopup.ShowMessage("Notice", "You have not unlocked this item yet.\nDo you want to open shop?", "Yes", "No", true, callback);
        }

        private void OpenShopToUnlockTower()
        {
            // Subscribes before the shop is shown, so the close event is not missed.
            GALDETRO.Core.Architecture.MonoBehaviourSingleton<GALDETRO.Core.ApplicationEntry>.Instance.Service.Shop.ShopClosed += Shop_ShopClosed;
            GALDETRO.Core.Architecture.MonoBehaviourSingleton<GALDETRO.Core.ApplicationEntry>.Instance.Service.Shop.ShowShop(GALDETRO.Core.ShopTab.Tower);
        }


        void Shop_ShopClosed()
        {
            // Unsubscribes first so the handler runs once per shop visit. The Unity null check
            // then skips the refresh if this button was destroyed while the shop was open.
            GALDETRO.Core.Architecture.MonoBehaviourSingleton<GALDETRO.Core.ApplicationEntry>.Instance.Service.Shop.ShopClosed -= Shop_ShopClosed;
            if (this == null)
            {
                return;
            }
            UpdateStatusAllTower();
        }

        void UpdateStatusAllTower()
        {
            this.GetComponentInParent<SelectTowerGroupController>().UpdateLockStatusAllTower();
        }

        /// <summary>
        /// The group passes the member's list index, so list order sets tower ids. AutoSelect runs
        /// last because the OnClick it may schedule relies on the towerInfo and status set up here.
        /// </summary>
        public void Init(int towerId)
        {
            this.id = towerId;
            this.towerId = towerId;
            this.towerIcon.gameObject.SetActive(true);
            this.towerPrice.gameObject.SetActive(true);
            RefreshTowerInfo(towerId);
            UpdateStatus();
            AutoSelect();
        }

        private void RefreshTowerInfo(int towerId)
        {
            // Reads the tower's parameters at level 0, which supply the air-attack flag, price,
            // thumbnail id, name and description.
            towerInfo = Parameter.TowerParameter.Instance.GetTowerParameter(towerId, 0);
            this.isAttackAir = towerInfo.isAirAttack;
            this.towerPrice.text = towerInfo.price.ToString();
            airIcon.gameObject.SetActive(isAttackAir);
        }

        void RefreshTowerInfo()
        {
            RefreshTowerInfo(this.id);
        }

        /// <summary>
        /// Editor setup from the group's context menu: it only sets the icon sprite and native
        /// size, with id 0 giving "tower_icon_1". It does not touch status or PlayerPrefs.
        /// </summary>
        public void InitEditor(int towerId)
        {
            this.id = towerId;
            this.towerId = towerId;
            this.towerIcon.spriteName = "tower_icon_" + (towerId + 1);
            NGUITools.SetNativeSize(this.towerIcon);
        }        

        public void UpdateStatus()
        {            
            this.locked = !MiddleDelivery.Instance.GetUnlockTowerStatus(towerId);

            // A test setting overrides the saved unlock state and unlocks every tower.
            if (Singleton<TestConfig>.Instance.UnlockAllTowers)
            {
                this.locked = false;
            }

            // Resets status from any state, including Selected, to Locked or Normal.
            if (this.locked)
            {
                this.status = Status.Locked;
            }
            else
            {
                this.status = Status.Normal;
            }
            View();
        }

        internal void MoveBack()
        {
            // Once this is saved, AutoSelect will not put the tower back into a slot on the next
            // Init.
            PlayerPrefs.SetInt(KEY_AUTO_SELECT_TOWER + this.id, UnSelectValue);
        }

        public void Unlock()
        {
            if (status == Status.Locked)
            {
                status = Status.Normal;
                View();
            }
        }

        void View()
        {
            switch (this.status)
            {
                case Status.Normal:
                    NormalView();
                    break;
                case Status.Selected:
                    SelectedView();
                    break;
                case Status.Locked:
                    LockedView();
                    break;
            }
        }

        void MoveToSelected()
        {
            // The clones are handed to the selected-tower group first, then placed and scaled over
            // the originals so they start from the button's spot.
            Transform iconTmp = Transform.Instantiate(towerIcon.transform);
            Transform priceTmp = Transform.Instantiate(towerPrice.transform);
            SingletonMonoBehaviour<MapLevelGroupManager>.Instance.towerSlectedGroupController.SelectTower(this.towerId, iconTmp, priceTmp, this.isAttackAir, this.transform, out slotSelected);

            iconTmp.position = towerIcon.transform.position;
            priceTmp.position = towerPrice.transform.position;

            iconTmp.localScale = towerIcon.transform.localScale;
            priceTmp.localScale = towerPrice.transform.localScale;

            // Saves the slot index so AutoSelect can refill the same slot next time.
            PlayerPrefs.SetInt(KEY_AUTO_SELECT_TOWER + this.id, slotSelected.id);

            ButtonEffectInOut();
        }

        void NormalView()
        {
            this.lockIcon.gameObject.SetActive(false);
            this.towerIcon.color = this.normalColor;
            this.airIcon.color = this.normalColor;
            this.towerPrice.color = this.normalColor;
        }

        void SelectedView()
        {
            this.lockIcon.gameObject.SetActive(false);
            this.towerIcon.color = this.selectedColor;
            this.airIcon.color = this.selectedColor;
            this.towerPrice.color = this.selectedColor;
        }

        void LockedView()
        {
            // Builds on the faded selected colours, then shows the padlock and blackens the icon.
            SelectedView();
            this.lockIcon.gameObject.SetActive(true);
            this.towerIcon.color = Color.black;
        }

        void AutoSelect()
        {
            // A saved selection is restored by replaying OnClick, staggered by slot index; slot 3,
            // for example, fires after 0.45 s (3 × 0.15). The local deltaTime hides the 0.3 field.
            int slotSelectedIndex = PlayerPrefs.GetInt(KEY_AUTO_SELECT_TOWER + this.id, UnSelectValue);

            if (slotSelectedIndex >= 0 && slotSelectedIndex < Config.Instance.NumberTowerCanBuy)
            {
                float deltaTime = 0.15f;
                float delayTime = (slotSelectedIndex) * deltaTime;
                Invoke("OnClick", delayTime);
            }
            else
            {
                isSelected = false;
            }
        }

        public void OnMoveComplete()
        {
            // Clicks work again once the clone reaches its slot, and status stays Selected.
            isSelected = false;
        }

        public void OnReturnComplete()
        {


            isSelected = false;
            this.status = Status.Normal;
            NormalView();
            // Kills any running scale tween before the pop so the two do not fight over the scale.
            this.transform.DOKill();
            ButtonEffectOutIn();
        }


        void ButtonEffectOutIn()
        {
            // Grows to 1.2× and back in 0.2 s total; ButtonEffectInOut below shrinks to 0.8×
            // instead.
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

        void OnSelected()
        {
            MapLevelPopupController.Instance.ShowSelectedImage(this.transform.position);
            // The thumbnail sprite name is built from the parameter id; tower 4, for example, uses
            // "tower_thumbnail_4".
            string towerImageSource = "tower_thumbnail_" + towerInfo.id;
            string decription = towerInfo.shortDescription;
            string tmpName = towerInfo.name;
            MapLevelPopupController.Instance.weaponInfomationController.SetValue(towerImageSource, tmpName, decription);
        }

        /// <summary>
        /// Re-reads the price and air icon from id each time the button is enabled.
        /// </summary>
        public void OnEnable()
        {
            RefreshTowerInfo();
        }

        public enum Status
        {
            Normal,
            Selected,
            Locked
        }
    }
}
