/*
 * Fills the detail panel for one selected wiki item. Init records the item's kind and id, then
 * pulls the item's name, description, three stat values and thumbnail from the parameter singleton
 * for towers, enemies or weapons. The three stat captions are set separately by the ShowFor
 * methods, which the tab controllers call when a tab is chosen. So the captions come from the last
 * ShowFor call, while the values come from the last Init. Every step switches on wikiItemType, and
 * a type that matches no case leaves the widgets unchanged.
 */
using UnityEngine;
using System;
using WorldMap;

namespace WorldMap
{
    public class WikiItemContentController : MonoBehaviour
    {
        /// <summary>
        /// Id used for every parameter lookup and every sprite name; only Init sets it.
        /// </summary>
        int itemId;
        int index;
       
        //View
        [SerializeField]UILabel itemName;
        [SerializeField]UILabel itemDescription;
        [SerializeField]UISprite image;
        [SerializeField]UISprite imageBg;
        [SerializeField]UILabel progressName0;
        [SerializeField]UILabel progressName1;
        [SerializeField]UILabel progressName2;
        [SerializeField]UILabel progressContent0;
        [SerializeField]UILabel progressContent1;
        [SerializeField]UILabel progressContent2;

        
        int progressValue0; //for damage percent
        int progressValue1; //for range percent
        float progressValue2; //for reload time
        float _price;
        float sizeImage;
        string itemKey;
        WikiItemType wikiItemType;
        bool isPurchased = true;

        /// <summary>
        /// Runs when Unity creates the component, so sizeImage is a full-size 1 until Init replaces
        /// it.
        /// </summary>
        public WikiItemContentController()
        {
            sizeImage = 1;
        }
        /// <summary>
        /// Called from a button's ShowContent each time an item is selected. The type and id must
        /// be stored before the four Set calls, because each call switches on wikiItemType and
        /// looks up itemId.
        /// </summary>
        public void Init(WikiItemType wikiItemType, int itemId, int index, int imageSizePercent  )
        {
            this.wikiItemType = wikiItemType;
            this.itemId = itemId;
            this.index = index;
            // Converts the button's percent to a fraction with float division, so 80 becomes 0.8;
            // integer division would give 0.
            this.sizeImage = (float)imageSizePercent / 100;

            SetTittle();
            SetObjectDescription();
            SetAbilitiesValue();
            SetImageSprite();
        }
        /// <summary>
        /// Sets only the type and the captions; the values stay from the previous Init until a
        /// button calls Init again.
        /// </summary>
        public void ShowForTower()
        {
            wikiItemType = WikiItemType.Tower;
            ShowAbilities();
        }
        public void ShowForEnemy()
        {
            wikiItemType = WikiItemType.Enemy;
            ShowAbilities();
        }
        public void ShowForWeapon()
        {
            wikiItemType = WikiItemType.Weapon;
            ShowAbilities();
        }
        /// <summary>
        /// Enemies have two stats, so their third caption is set to a single space.
        /// </summary>
        void ShowAbilities()
        {
            switch (wikiItemType)
            {
                case WikiItemType.Tower:
                    progressName0.text = "Damage";
                    progressName1.text = "Range";
                    progressName2.text = "Reload";
                    break;
                case WikiItemType.Enemy:
                    progressName0.text = "Health";
                    progressName1.text = "Speed";
                    progressName2.text = " ";
                    break;
                case WikiItemType.Weapon:
                    progressName0.text = "Damage";
                    progressName1.text = "Range";
                    progressName2.text = "Cooldown";
                    break;
            }
        }
        void SetTittle()
        {
            switch (wikiItemType)
            {
                case WikiItemType.Tower:
                    itemName.text = Parameter.TowerParameter.Instance.GetTowerName(itemId);
                    break;
                case WikiItemType.Enemy:
                    itemName.text = Parameter.EnemyParameterManager.Instance.GetEnemyName(itemId);
                    break;
                case WikiItemType.Weapon:
                    itemName.text = Parameter.WeaponParameter.Instance.GetWeaponName(itemId);
                    break;
            }
        }
        void SetObjectDescription()
        {
            switch (wikiItemType)
            {
                case WikiItemType.Tower:
                    itemDescription.text = Parameter.TowerParameter.Instance.GetTowerDescription(itemId);
                    break;
                case WikiItemType.Enemy:
                     itemDescription.text = Parameter.EnemyParameterManager.Instance.GetEnemyDescription(itemId);
                    break;
                case WikiItemType.Weapon:
                    itemDescription.text = Parameter.WeaponParameter.Instance.GetWeaponDescription(itemId);
                    break;
            }
        }
        void SetAbilitiesValue()
        {
            switch (wikiItemType)
            {
                case WikiItemType.Tower:
                    progressValue0 = Parameter.TowerParameter.Instance.GetDamagePecent(itemId);
                    progressValue1 = Parameter.TowerParameter.Instance.GetRangePecent(itemId);
                    // GetReload is read with a second argument of 0, and the result is divided by
                    // 1000.0f, so 1500 is shown as 1.5s.
                    progressValue2 = Parameter.TowerParameter.Instance.GetReload(itemId, 0) / 1000.0f;

                    progressContent0.text = progressValue0.ToString();
                    progressContent1.text = progressValue1.ToString();
                    progressContent2.text = progressValue2.ToString() + "s";
                    break;
                case WikiItemType.Enemy:
                    progressValue0 = Parameter.EnemyParameterManager.Instance.GetHealthPercent(itemId);
                    progressValue1 = Parameter.EnemyParameterManager.Instance.GetSpeedPercent(itemId);
                    progressContent0.text = progressValue0.ToString();
                    progressContent1.text = progressValue1.ToString();
                    // Blanks the third value to match the blank enemy caption set in
                    // ShowAbilities.
                    progressContent2.text = " ";
                    break;
                case WikiItemType.Weapon:
                    progressValue0 = Parameter.WeaponParameter.Instance.GetWeaponDamage(itemId);
                    progressValue1 = Parameter.WeaponParameter.Instance.GetWeaponRange(itemId);
                    progressValue2 = Parameter.WeaponParameter.Instance.GetWeaponCooldownTimeMiliSecond(itemId) / 1000f;

                    progressContent0.text = progressValue0.ToString();
                    progressContent1.text = progressValue1.ToString();
                    progressContent2.text = progressValue2.ToString() + "s";
                    break;
            }
        }
        /// <summary>
        /// Sprite names are a fixed prefix plus the id, so tower 3 uses tower_thumbnail_3 and the
        /// atlas needs one sprite per id. The background sprite depends only on the type.
        /// </summary>
        void SetImageSprite()
        {
            switch (wikiItemType)
            {
                case WikiItemType.Tower:
                    image.spriteName = "tower_thumbnail_" + itemId;
                    imageBg.spriteName = "anh_tower";
                    break;
                case WikiItemType.Enemy:
                    image.spriteName = "enemy_thumbnail_" + itemId;
                    imageBg.spriteName = "anh_enemies";
                    break;
                case WikiItemType.Weapon:
                    image.spriteName = "sw_thumbnail_" + itemId;
                    imageBg.spriteName = "anh_weapon";
                    break;
            }
        }
        /// <summary>
        /// Reads the BlockAds config flag for RemoveAd and the tower unlock status for any other
        /// type; towerId is ignored in the RemoveAd case.
        /// </summary>
        bool CheckPurchased(int towerId, ShopItemType shopItemType)
        {
            bool isPurchased ;
            if(shopItemType == ShopItemType.RemoveAd)
            {
                isPurchased = Middle.Config.Instance.BlockAds;
            }else
            {
                isPurchased = Middle.MiddleDelivery.Instance.GetUnlockTowerStatus(towerId);
            }
            return isPurchased;
        }
    }
}
