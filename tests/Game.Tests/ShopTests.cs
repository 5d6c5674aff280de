// The shop (issue 6): open on a tab and close, buy with gems, buy with money (unpaid), map theme condition, prices and gem count.
using System;
using System.Linq;
using System.Reflection;
using Data;
using GALDETRO.Core;
using GALDETRO.Core.Architecture;
using GALDETRO.Core.GameData;
using GALDETRO.Core.PlatformSpecific;
using GALDETRO.Core.PlayerData;
using Middle;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test drives the running game through scripted World.Run commands (click, press, move,
    /// release, wait) and then checks the scene through "show" dumps or the player data. Every test
    /// begins with ToWorldMap, which calls World.Start, so counters and gems set by one test are
    /// not carried into the next.
    /// </summary>
    public class ShopTests
    {
        /// <summary>A store that has been paid, for this test alone.</summary>
        class PaidStore : IInappPurchase
        {
            /// <summary>
            /// The callback runs at once with success, so the shop's grant path runs inside the
            /// click that started the purchase, before World.Run returns. Restore reports an empty
            /// list, and GetLatestAvaibleCost hands back the default cost, so prices stay as they
            /// are configured.
            /// </summary>
            public void Purchase(string itemId, bool consumeAfterPurchased, object itemObject, InappPurchaseResultHandler resultCallback) { resultCallback(true, itemId, itemObject); }
            public void Restore(InappRestoreHandler restoreCallback) { restoreCallback(new string[0]); }
            public InappCost GetLatestAvaibleCost(string itemId, InappCost defaultCost) { return defaultCost; }
        }

        /// <summary>
        /// Both prefixes end in a slash so names can be appended directly, e.g. Shop + "Pages/Gem"
        /// gives "ApplicationEntry/Shop/Pages/Gem".
        /// </summary>
        const string Shop = "ApplicationEntry/Shop/", Popup = "ApplicationEntry/MessagePopup/";

        /// <summary>
        /// The getter goes through the singleton on every access, so no reference to the services
        /// is held across World.Start or World.Restart.
        /// </summary>
        static ApplicationServices Service { get { return MonoBehaviourSingleton<ApplicationEntry>.Instance.Service; } }

        /// <summary>
        /// Carriage returns are removed so expectations written with "\n", such as "Bundle\n" or
        /// "Expert pack]\n        Price", match on any line-ending convention.
        /// </summary>
        static string Shown(string path) { return World.Run("show " + path).Replace("\r", ""); }

        /// <summary>A new player goes from the title to the world map (a save slot is loaded) with the given gems.</summary>
        static void ToWorldMap(int gems)
        {
            World.Start();
            World.Run("click Canvas/StartScreen/Start", "wait 3");
            // The gem count is written only after the three-second wait, once the save slot has
            // been loaded.
            Config.Instance.NumberDiamond = gems;
        }

        /// <summary>Clicks an item's buy button on its tab and answers the confirmation.</summary>
        static void Buy(string tab, string item, string answer = "Yes")
        {
            // The tab is clicked first so its page is active, then the item's Buy button, then the
            // popup answer. For example, Buy("Map", "MapTheme1") clicks Shop/Tabs/Map, then
            // Shop/Pages/Map/MapTheme1/Buy, then MessagePopup/Yes.
            World.Run("click " + Shop + "Tabs/" + tab, "click " + Shop + "Pages/" + tab + "/" + item + "/Buy", "click " + Popup + answer);
        }

        [Fact]
        public void TheShopOpensOnATabShowsPricesAndGemsAndCloses()
        {
            ToWorldMap(42);
            int opened = 0, closed = 0;
            // The handlers are added after ToWorldMap, so only the opens and closes done in this
            // test are counted.
            Service.Shop.ShopOpened += () => opened++;
            Service.Shop.ShopClosed += () => closed++;

            World.Run("click ShopButtons/GetGems");
            Assert.Equal(1, opened);
            // While the shop is open, the world map's shop buttons are hidden.
            Assert.Contains("no active object", Shown("ShopButtons"));
            string shop = Shown("ApplicationEntry/Shop");
            // Splitting on "isOn=True" gives one more piece than there are matches, so a count of
            // 1 means exactly one tab toggle is on.
            Assert.Equal(1, shop.Split("isOn=True").Length - 1);
            Assert.Contains("Gem  [Toggle isOn=True", shop);
            Assert.Contains("Gems  [Text text=42]", shop);
            Assert.Contains("Price  [Text text=<b>$</b> 1.99]", shop);
            // The search starts at "Pages" so that the tab named Bundle is left out, and only the
            // Bundle page is checked.
            Assert.DoesNotContain("Bundle\n", shop.Substring(shop.IndexOf("Pages")));

            // The gem count is changed while the shop is open, and the display is expected to show
            // 50 after the tab switch.
            Config.Instance.NumberDiamond = 50;
            World.Run("click " + Shop + "Tabs/Bundle");
            shop = Shown("ApplicationEntry/Shop");
            Assert.Contains("Gems  [Text text=50]", shop);
            Assert.Contains("Expert pack]\n        Price  [Text text=<b>$</b> 9.99]", shop);
            Assert.Contains("no active object", Shown(Shop + "Pages/Gem"));

            // A store price over a thousand is shortened.
            ShopItem pack = GameObject.Find(Shop + "Pages/Bundle/ExpertPack").GetComponent<ShopItem>();
            // The private "value" field of the item's cost is set to 1500 by reflection. The Price
            // text only changes after RefreshPriceAllItem, where 1500 is expected to show as
            // "1.5k".
            typeof(ShopItemCost).GetField("value", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(pack.Cost, 1500f);
            GameObject.Find("ApplicationEntry/Shop").GetComponent<PriceSynchronizer>().RefreshPriceAllItem();
            Assert.Contains("<b>$</b> 1.5k", Shown(Shop + "Pages/Bundle/ExpertPack/Price"));

            World.Run("click " + Shop + "Close");
            Assert.Equal(1, closed);
            Assert.Contains("no active object", Shown("ApplicationEntry/Shop"));
            Assert.Contains("SHOP", Shown("ShopButtons"));

            // ShowShop opens the shop on a given tab without any button click.
            Service.Shop.ShowShop(ShopTab.UltimateUpgrade);
            Assert.Contains("Laser Ultimate II", Shown(Shop + "Pages"));
            // A cast of 6 to ShopTab is expected to be rejected with ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => Service.Shop.ShowShop((ShopTab)6));
        }

        [Fact]
        public void ItemsBoughtWithGemsAreGrantedShownOwnedAndKept()
        {
            ToWorldMap(2000);
            World.Run("click ShopButtons/Shop");
            // Answering "No" to the confirmation must leave the 2000 gems and the tower still
            // locked.
            Buy("Tower", "Tower", "No");
            Assert.Equal(2000, Config.Instance.NumberDiamond);
            Assert.False(UserData.Instance.GetTowerUnlockStatus(10));

            Buy("Tower", "Tower");
            Buy("Weapon", "Weapon");
            Buy("UltimateUpgrade", "UltimateUpgrade");
            // Bought from the world map's SHOP button before the map list has been opened.
            Assert.Equal("", World.Errors(() => Buy("Map", "MapTheme1")));
            // The four purchases together take 1400 of the 2000 gems.
            Assert.Equal(600, Config.Instance.NumberDiamond);
            Assert.Contains("Owned  [Text text=OWNED]", Shown(Shop + "Pages/Map/MapTheme1"));
            Assert.Contains("no active object", Shown(Shop + "Pages/Map/MapTheme1/Buy"));

            // An owned item is not sold again.
            GameObject.Find(Shop + "Pages/Map/MapTheme1").GetComponent<ShopItem>().ProcessThisItem();
            Assert.Contains("no active object", Shown("ApplicationEntry/MessagePopup"));

            // After the restart, the save slot is loaded again, so each purchase and the remaining
            // 600 gems must come back from stored data.
            World.Restart();
            World.Run("click Canvas/StartScreen/Start", "wait 3");
            Assert.Equal(600, Config.Instance.NumberDiamond);
            Assert.True(UserData.Instance.GetTowerUnlockStatus(10));
            Assert.True(UserData.Instance.GetWeaponLockStatus(1));
            Assert.True(ReadWriteData.Instance.ReadDataUnlockUlti2(6));
            Assert.True(UserData.Instance.GetMapThemeLockStatus(1));
            // Opening the Map tab with a theme already owned must log no errors.
            Assert.Equal("", World.Errors(() => World.Run("click ShopButtons/Shop", "click " + Shop + "Tabs/Map", "click " + Shop + "Close")));
            World.Run("click UIRoot/MainMenu(Clone)/Campaign");
            // The bought theme must be shown open, not locked, on the campaign's map list.
            Assert.Contains("Open", Shown("UIRoot/ViewMap/Maps/Theme1"));
            Assert.DoesNotContain("Locked", Shown("UIRoot/ViewMap/Maps/Theme1"));
        }

        [Fact]
        public void WithTooFewGemsNothingIsTakenAndTheGemsTabIsOffered()
        {
            ToWorldMap(100);
            World.Run("click ShopButtons/Shop");
            Buy("Tower", "Tower");
            Assert.Contains("Not enough gems", Shown(Popup + "Title"));
            // Answering "No" to "Not enough gems" keeps the Tower tab on, with nothing taken and
            // the item still for sale.
            World.Run("click " + Popup + "No");
            Assert.Equal(100, Config.Instance.NumberDiamond);
            Assert.False(UserData.Instance.GetTowerUnlockStatus(10));
            Assert.Contains("Buy", Shown(Shop + "Pages/Tower/Tower"));
            Assert.Contains("Tower  [Toggle isOn=True", Shown(Shop + "Tabs"));

            Buy("Tower", "Tower");
            // Answering "Yes" switches the shop to the Gem tab.
            World.Run("click " + Popup + "Yes");
            Assert.Contains("Gem  [Toggle isOn=True", Shown(Shop + "Tabs"));

            PlayerFinance finance = Service.PlayerFinance;
            World.Run("click " + Shop + "Tabs/Map");
            // With 100 gems, a cost of 101 fails. The Silent option shows no popup and leaves the
            // Map tab on.
            Assert.False(finance.PayGameCost(101, PlayerFinanceServiceShopOption.Silent));
            Assert.Contains("no active object", Shown("ApplicationEntry/MessagePopup"));
            Assert.Contains("Map  [Toggle isOn=True", Shown(Shop + "Tabs"));
            // The Automatically option also fails, but it switches the shop to the Gem tab.
            Assert.False(finance.PayGameCost(101, PlayerFinanceServiceShopOption.Automatically));
            Assert.Contains("Gem  [Toggle isOn=True", Shown(Shop + "Tabs"));
            // A cost equal to the whole balance succeeds and leaves exactly 0 gems.
            Assert.True(finance.PayGameCost(100, PlayerFinanceServiceShopOption.Silent));
            Assert.Equal(0, Config.Instance.NumberDiamond);
        }

        [Fact]
        public void MoneyPurchasesGoToTheStoreWhichIsNotPaid()
        {
            ToWorldMap(0);
            World.Run("click ShopButtons/GetGems", "click " + Shop + "Pages/Gem/GemPack/Buy");
            World.Run("click " + Shop + "Tabs/Bundle", "click " + Shop + "Pages/Bundle/BeginnerPack/Buy", "click " + Shop + "Pages/Bundle/DoubleDailyBonus/Buy");
            Assert.Equal(0, Config.Instance.NumberDiamond);
            Assert.False(UserData.Instance.GetTowerUnlockStatus(4));
            Assert.False(PlayerDataManager.Instance.DailyBonusProgress.Data.ShouldDoubleValue);
            // After the unpaid purchases, neither the UI locker nor a popup is left active.
            Assert.Contains("no active object", Shown("ApplicationEntry/UiLocker"));
            Assert.Contains("no active object", Shown("ApplicationEntry/MessagePopup"));

            // What each item grants once the store has been paid: only this test's own store says so.
            FieldInfo storeField = typeof(Platform.PlatformServices).GetField("<InappPurchase>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic);
            // The current store is kept so that the finally block can put it back.
            object store = storeField.GetValue(PlatformSpecificServicesProvider.Services);
            try
            {
                storeField.SetValue(PlatformSpecificServicesProvider.Services, new PaidStore());
                foreach (string item in new[] { "BeginnerPack", "ExpertPack", "BlockAds", "DoubleDailyBonus" })
                    World.Run("click " + Shop + "Pages/Bundle/" + item + "/Buy");
                // GemPack is bought twice, so its grant is counted twice in the total below.
                World.Run("click " + Shop + "Tabs/Gem", "click " + Shop + "Pages/Gem/GemPack/Buy", "click " + Shop + "Pages/Gem/GemPack/Buy");
            }
            finally { storeField.SetValue(PlatformSpecificServicesProvider.Services, store); }
            Assert.Equal(17000, Config.Instance.NumberDiamond);
            Assert.True(new[] { 4, 5, 7, 9 }.All(UserData.Instance.GetTowerUnlockStatus));
            Assert.True(new[] { 0, 1, 2, 3, 5, 7, 9 }.All(ReadWriteData.Instance.ReadDataUnlockUlti2));
            // The BlockAds purchase is recorded as 1 under its PlayerPrefs key.
            Assert.Equal(1, PlayerPrefs.GetInt("ShopItemBundleBlockAds_PurchasedKey"));
            World.Run("click " + Shop + "Tabs/Bundle");
            // Switching back to the Bundle tab must show each of the four bought bundles as OWNED.
            Assert.Equal(4, Shown(Shop + "Pages/Bundle").Split("OWNED").Length - 1);

            World.Restart();
            // The doubled daily bonus is checked only after World.Restart, so it is read back from
            // stored data.
            Assert.True(PlayerDataManager.Instance.DailyBonusProgress.Data.ShouldDoubleValue);
        }

        [Fact]
        public void ALaterMapThemeNeedsTheOneBeforeIt()
        {
            ToWorldMap(2000);
            World.Run("click ShopButtons/Shop", "click " + Shop + "Tabs/Map", "click " + Shop + "Pages/Map/MapTheme2/Buy");
            // MapTheme2 is refused while MapTheme1 is not owned, and the refusal takes no gems.
            Assert.Contains("Access Denied", Shown(Popup + "Title"));
            Assert.Contains("unlock previous missions", Shown(Popup + "Message"));
            World.Run("click " + Popup + "Ok");
            Assert.Equal(2000, Config.Instance.NumberDiamond);
            Assert.False(UserData.Instance.GetMapThemeLockStatus(2));

            Buy("Map", "MapTheme1");
            Buy("Map", "MapTheme2");
            // Buying theme 1 and then theme 2 costs 1000 of the 2000 gems together.
            Assert.Equal(1000, Config.Instance.NumberDiamond);
            Assert.True(UserData.Instance.GetMapThemeLockStatus(2));
        }
    }
}
