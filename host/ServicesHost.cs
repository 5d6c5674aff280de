// The host's part for the application services: the application entry object kept across scenes (services,
// message popup, shop), and the service panels that the title and world map scenes hold (daily bonus, missions).
using System;
using System.Collections.Generic;
using System.Linq;
using GALDETRO.Core;
using GALDETRO.Core.AppEntry.Controller;
using GALDETRO.Core.Architecture;
using GALDETRO.Core.GameData;
using GALDETRO.Core.Gameplay;
using GALDETRO.Core.HelperComponent;
using GALDETRO.Core.MainMenu;
using GALDETRO.Core.MainMenu.HelperComponent;
using MainMenu;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Host
{
    /// <summary>
    /// Builds the objects of the application services in code. Boot runs for every scene. Its
    /// ApplicationEntry object survives scene loads, so its shop, message popup and services are
    /// made only once, while the title, world map and gameplay objects are rebuilt on each load.
    /// Calls are wired by method name, in the order they are added.
    /// </summary>
    public static class ServicesHost
    {
        /// <summary>The shop's items: the prefab of each (its fields from ApplicationData/ShopItems/NAME.json), its tab and what its buy button calls.</summary>
        static readonly (string name, Type type, ShopTab tab, string buy)[] shopItems =
        {
            ("GemPack", typeof(ShopItemGem), ShopTab.Gem, "ProcessThisItem"),
            ("BeginnerPack", typeof(ShopItemBundleBeginerPack), ShopTab.Bundle, "ProcessThisItem"),
            ("ExpertPack", typeof(ShopItemBundleExpertPack), ShopTab.Bundle, "ProcessThisItem"),
            ("BlockAds", typeof(ShopItemBundleBlockAds), ShopTab.Bundle, "ProcessThisItem"),
            ("DoubleDailyBonus", typeof(ShopItemDoubleDailyBonus), ShopTab.Bundle, "ProcessThisItem"),
            ("Tower", typeof(ShopItemTower), ShopTab.Tower, "ProcessThisItem"),
            ("Weapon", typeof(ShopItemWeapon), ShopTab.Weapon, "ProcessThisItem"),
            ("UltimateUpgrade", typeof(ShopItemUltimateUpgrade), ShopTab.UltimateUpgrade, "ProcessThisItem"),
            ("MapTheme1", typeof(ShopItemMapTheme), ShopTab.Map, "ProcessThisItem"),
            ("MapTheme2", typeof(ShopItemMapTheme), ShopTab.Map, "ProcessThisItemWithCondition"),
        };

        /// <summary>Registers the prefabs and assets the services load through Resources.</summary>
        public static void Register()
        {
            // Each item in the table becomes an asset at "Shop/" plus its name. Each loop pass has
            // its own item, so each factory builds its own item.
            foreach (var item in shopItems) Engine.RegisterAsset("Shop/" + item.name, () => ShopItemPrefab(item.name, item.type, item.buy));
        }

        /// <summary>Objects kept across scenes, made once (runs in every scene before the scene's own objects); in the battle
        /// scene also that scene's entry object.</summary>
        public static void Boot()
        {
            // The gameplay entry belongs to its scene and not to the kept object. It is therefore
            // added before the early return, on every gameplay load.
            if (Engine.CurrentScene == "gameplay") Gameplay();
            // ApplicationEntry is kept by DontDestroyOnLoad. From the second scene load on, it is
            // found here and nothing below runs again.
            if (Object.FindObjectOfType<ApplicationEntry>() != null) return;
            GameObject entry = Build.Node("ApplicationEntry");
            Object.DontDestroyOnLoad(entry);
            entry.AddComponent<ApplicationEntry>();
            entry.AddComponent<DailyQuestService>();
            entry.AddComponent<AchievementQuestsLoader>();

            ShopObjects(entry);

            // The message popup starts inactive. Its title, message and three buttons start with
            // empty text.
            GameObject popup = Build.Node("MessagePopup", entry.transform, false);
            Build.Add<MessagePopup>(popup, "titleText", Label(popup, "Title", ""), "messageText", Label(popup, "Message", ""),
                "okButton", Button(popup, "Ok", ""), "yesButton", Button(popup, "Yes", ""), "noButton", Button(popup, "No", ""));
        }

        /// <summary>The services' objects in the title scene.</summary>
        public static void MainMenu()
        {
            // Tags the title scene for analytics under its screen name.
            Build.Add<AnalyticsSetScreen>(Build.Node("Analytics"), "screenName", KeyAnalytics.VIEW_MAIN_MENU);

            GameObject buttons = Build.Node("MenuServices");
            Button restore = Button(buttons, "Restore", "RESTORE");
            // The Restore click first runs the restore of in-app purchases, then sends the
            // analytics event, in the order these calls are added.
            restore.onClick.AddPersistentCall(restore.gameObject.AddComponent<ButtonRestoreInappPurchase>(), "Restore");
            restore.onClick.AddPersistentCall(Build.Add<AnalyticsSetEvent>(restore.gameObject, "category", KeyAnalytics.CATA_MENU_BUTTON,
                "action", KeyAnalytics.ACTI_CLICK_BUTTON, "label", KeyAnalytics.LABE_RESTORE_BUTTON), "SendAnalyticsEvent");
            // The click sound plays through an AudioSource of its own on the button, with play on
            // awake off.
            Build.Add<ButtonSoundFxTriggerer>(restore.gameObject, "button", restore, "audioSource", Source(restore.gameObject), "audioClip", new AudioClip("button_click", 0.2f));
            buttons.AddComponent<HideWhenShopOpen>();

            DailyBonus();
        }

        /// <summary>The services' objects in the world map scene: its shop buttons, hidden while the shop is open.</summary>
        public static void WorldMap()
        {
            Build.Add<AnalyticsSetScreen>(Build.Node("Analytics"), "screenName", KeyAnalytics.VIEW_WORLD_MAP);
            // The whole row of buttons is hidden while the shop is open.
            GameObject buttons = Build.Node("ShopButtons", null, true, typeof(HideWhenShopOpen));
            // Shop opens on the Tower tab and Get Gems on the Gem tab. Only the Shop button also
            // sends an analytics event.
            Button shop = ShopButton(buttons, "Shop", "SHOP", ShopTab.Tower);
            shop.onClick.AddPersistentCall(Build.Add<AnalyticsSetEvent>(shop.gameObject, "category", KeyAnalytics.CATA_WMAP_BUTTON,
                "action", KeyAnalytics.ACTI_CLICK_BUTTON, "label", KeyAnalytics.LABE_SHOP_BUTTON), "SendAnalyticsEvent");
            ShopButton(buttons, "GetGems", "GET GEMS", ShopTab.Gem);
        }

        static Button ShopButton(GameObject parent, string name, string text, ShopTab tab)
        {
            Button button = Button(parent, name, text);
            button.onClick.AddPersistentCall(Build.Add<ShopOpener>(button.gameObject, "tab", tab), "OpenShop");
            return button;
        }

        /// <summary>The shop under the application entry: gem count, a tab toggle and a page per tab with the items of the
        /// ShopItemsList asset placed on them, the free gems button, and the lock overlay shown while the store works.</summary>
        static void ShopObjects(GameObject entry)
        {
            // The shop starts inactive under the kept entry object, so it is built once and
            // survives scene loads.
            GameObject shop = Build.Node("Shop", entry.transform, false);
            Text gems = Label(shop, "Gems", "");
            Build.Add<GemNumberControllerGui>(gems.gameObject, "gemText", gems);
            ToggleGroup group = Build.Node("Tabs", shop.transform).AddComponent<ToggleGroup>();
            GameObject pages = Build.Node("Pages", shop.transform);
            PriceSynchronizer prices = shop.AddComponent<PriceSynchronizer>();
            var toggles = new Dictionary<ShopTab, Toggle>();
            // For each ShopTab value, a toggle in the shared group is made, plus an inactive page
            // with the same name. The toggle's new value is passed to the page's SetActive, so
            // turning a tab on shows its page.
            foreach (ShopTab tab in Enum.GetValues(typeof(ShopTab)))
            {
                Toggle toggle = Build.Add<Toggle>(Build.Node(tab.ToString(), group.transform), "m_Group", group);
                toggle.onValueChanged.AddPersistentCall(Build.Node(tab.ToString(), pages.transform, false), "SetActive");
                // Only the Gem and Bundle tabs refresh prices when toggled.
                if (tab == ShopTab.Gem || tab == ShopTab.Bundle) toggle.onValueChanged.AddPersistentCall(prices, "RefreshPriceAllItem");
                toggles[tab] = toggle;
            }
            foreach (ShopItem template in Resources.Load<ShopItemsList>("ApplicationData/ShopItemsList").Items)
            {
                // An item's tab comes from the first row of the table whose type matches the
                // template's type. First throws if the type is absent, so every type in the list
                // needs a row. Both map themes share ShopItemMapTheme, so both land on the Map
                // tab.
                ShopTab tab = shopItems.First(i => i.type == template.GetType()).tab;
                // Each item lands on the page named after its tab, for example a ShopItemTower on
                // "Tower". The clone takes the template's name instead of Unity's "(Clone)"
                // suffix.
                Object.Instantiate(template, pages.transform.Find(tab.ToString())).name = template.name;
            }
            // This runs after every item is placed. The true argument includes the setters on
            // inactive pages, since every page starts inactive.
            Build.Set(prices, "listItem", shop.GetComponentsInChildren<CurrencyItemSetter>(true).ToList());
            // The Free Gems button sits on the Gem page found by name and shows a video through
            // FreeGem.
            Button freeGems = Button(pages.transform.Find("Gem").gameObject, "FreeGems", "FREE GEMS");
            freeGems.onClick.AddPersistentCall(freeGems.gameObject.AddComponent<FreeGem>(), "TryShowVideo");

            // The Shop component sits on the entry object and receives one toggle for each tab.
            // The UI locker starts inactive, holding an Image.
            Shop component = Build.Add<Shop>(entry, "shopObject", shop, "toggleGroup", group, "toggleTowerTab", toggles[ShopTab.Tower],
                "toggleWeaponTab", toggles[ShopTab.Weapon], "toggleGemTab", toggles[ShopTab.Gem], "toggleBundleTab", toggles[ShopTab.Bundle],
                "toggleMapTab", toggles[ShopTab.Map], "toggleUltimateUpgradeTab", toggles[ShopTab.UltimateUpgrade],
                "uiLockerObject", Build.Node("UiLocker", entry.transform, false, typeof(Image)));
            Button(shop, "Close", "CLOSE").onClick.AddPersistentCall(component, "CloseShop");
        }

        /// <summary>A shop item as its prefab holds it: name, price (the store's for money, else in gems), buy button and owned mark.</summary>
        static GameObject ShopItemPrefab(string name, Type type, string buy)
        {
            GameObject go = Build.Node(name);
            ShopItem item = (ShopItem)go.AddComponent(type);
            // The JSON text overwrites the item's serialized fields. This must come before
            // ItemName and Cost are read below.
            JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("ApplicationData/ShopItems/" + name).text, item);
            Label(go, "Name", item.ItemName);
            if (item is ShopItemGem) Build.Set(item, "amountText", Label(go, "Amount", ""));
            Text price = Label(go, "Price", "");
            // Items paid in real money show the store's price through CurrencyItemSetter, with "$"
            // as the default currency. Items paid in gems get a display whose format string is
            // "{0} gems".
            if (item.Cost.IsUSD) Build.Add<CurrencyItemSetter>(price.gameObject, "textValue", price, "shopItem", item, "defaultCurrency", "$");
            else Build.Add<ShopItemCostDisplay>(price.gameObject, "costFormat", "{0} gems");
            GameObject buyButton = Button(go, "Buy", "BUY").gameObject;
            // The buy button calls the method named in the table. MapTheme2 is the only entry that
            // calls ProcessThisItemWithCondition.
            buyButton.GetComponent<Button>().onClick.AddPersistentCall(item, buy);
            GameObject owned = Label(go, "Owned", "OWNED").gameObject;
            // Both states are wired. When purchased, the buy button hides and the Owned mark
            // shows. When not purchased, the reverse happens.
            foreach (bool purchased in new[] { true, false })
            {
                OrderedEventDispatcher dispatcher = Dispatcher(item, purchased ? "onSetContentPurchased" : "onSetContentNotPurchased");
                dispatcher.AddPersistentCall(buyButton, "SetActive", !purchased);
                dispatcher.AddPersistentCall(owned, "SetActive", purchased);
            }
            // A purchased map theme also refreshes the theme, a call added after the two SetActive
            // calls.
            if (item is ShopItemMapTheme) Dispatcher(item, "onSetContentPurchased").AddPersistentCall(item, "RefreshMapTheme");
            return go;
        }

        /// <summary>The services' objects in the battle scene: its entry signal and its analytics.</summary>
        static void Gameplay()
        {
            GameObject entry = Build.Node("GameplayEntry", null, true, typeof(GameplayEntry));
            Build.Add<AnalyticsSetScreen>(entry, "screenName", KeyAnalytics.VIEW_GAMEPLAY);
            // Play time is measured from the entry's Awake until it is destroyed, under the
            // gameplay category.
            Build.Add<AnalyticsTimeMeasure>(entry, "category", KeyAnalytics.CATA_GAMEPLAY, "action", "Play Time", "startAtAwake", true, "finishAtDestroy", true);
        }

        /// <summary>The daily bonus panel, opened by its invoker when today's bonus is not claimed yet.</summary>
        static void DailyBonus()
        {
            GameObject root = Build.Node("DailyBonus");
            GameObject panelObject = Build.Node("Panel", root.transform, false);
            UIAtlas atlas = Build.Node("Atlas", root.transform, false).AddComponent<UIAtlas>();
            // Builds the sprite names for seven days, gems_day1 to gems_day7, plus their off
            // variants such as "gems_day3_off". That is 14 atlas entries, each 120 by 100.
            List<string> active = Enumerable.Range(1, 7).Select(d => "gems_day" + d).ToList();
            List<string> inactive = active.Select(n => n + "_off").ToList();
            foreach (string sprite in active.Concat(inactive)) atlas.spriteList.Add(new UISpriteData { name = sprite, width = 120, height = 100 });

            UIPanel view = Build.Node("View", panelObject.transform).AddComponent<UIPanel>();
            UIGrid grid = Build.Node("Cards", view.transform).AddComponent<UIGrid>();
            GameObject day = Build.Node("Day", grid.transform);
            // This single day card is given to the panel as its day-zero card. Its Claimed mark
            // uses the "tick" sprite.
            DailyBonusCard card = Build.Add<DailyBonusCard>(day, "borderSprite", Sprite(day, "Border", null), "titleLabel", NLabel(day, "Title", ""),
                "valueSprite", Sprite(day, "Value", null, atlas), "valueLabel", NLabel(day, "Amount", ""), "rewaredObject", Sprite(day, "Claimed", "tick").gameObject);

            GameObject getIt = NButton(panelObject, "GetIt", "GET IT");
            GameObject doubleReward = NButton(panelObject, "Double", "DOUBLE IT");
            // The border sprite names split the days into past, today and future. The active and
            // inactive lists hold the seven value sprites made above.
            DailyBonusPanel panel = Build.Add<DailyBonusPanel>(panelObject, "dayZeroCard", card, "cardsGrid", grid,
                "pastDayCardBorderSpriteName", "card_past", "currentDayCardBorderSpriteName", "card_today", "futureDayCardBorderSpriteName", "card_future",
                "activeValueSpritesName", active, "inactiveValueSpritesName", inactive, "correctPanel", view, "correctPositionDay", 4f,
                "getItButton", getIt, "doubleRewardButton", doubleReward);
            RandomSoundFxTriggerer sound = Build.Add<RandomSoundFxTriggerer>(panelObject, "audioSource", Source(panelObject), "audioClip", new AudioClip("reward", 1f),
                "additionalAudioClips", new[] { new AudioClip("reward_2", 1f), new AudioClip("reward_3", 1f) });
            // Get It claims today's reward, updates the panel, then plays a random one of three
            // reward clips, in that order.
            OnClick(getIt, panel, "GetTodayReward", panel, "UpdatePanelContent", sound, "TriggerRandom");
            OnClick(NButton(panelObject, "Close", "CLOSE"), panel, "SetGameObjectInactive");
            // Double It opens the shop on the Bundle tab.
            OnClick(doubleReward, Build.Add<ShopOpener>(doubleReward, "tab", ShopTab.Bundle), "OpenShop");

            root.AddComponent<HideWhenShopOpen>();
            DailyBonusInvoker invoker = root.AddComponent<DailyBonusInvoker>();
            // The panel becomes active only when the invoker raises onShouldShowPanel.
            Dispatcher(invoker, "onShouldShowPanel").AddPersistentCall(panel, "SetGameObjectActive");
        }

        /// <summary>The missions panel: today's quests and the achievements, and the badge counting unclaimed rewards
        /// (wired as the editor does, so it can also be part of a prefab).</summary>
        public static GameObject Missions(Transform parent)
        {
            GameObject root = Build.Node("Missions", parent);
            // The badge object is the "badge_unclaimed" sprite. Both quest panels and the change
            // listener refresh it.
            UnclaimedQuestsNotification badge = Build.Add<UnclaimedQuestsNotification>(root, "notificationGameObject", Sprite(root, "Badge", "badge_unclaimed").gameObject);
            DailyQuestsViewPanel daily = QuestPanel<DailyQuestsViewPanel>(root, "Daily", badge);
            QuestPanel<AchievementsViewPanel>(root, "Achievements", badge);
            // When the daily quests change, the daily panel refreshes first, then the badge.
            OrderedEventDispatcher changed = Dispatcher(root.AddComponent<DailyQuestsChangedListener>(), "onDailyQuestsChanged");
            changed.AddPersistentCall(daily, "Refresh");
            changed.AddPersistentCall(badge, "Refresh");
            return root;
        }

        static T QuestPanel<T>(GameObject parent, string name, UnclaimedQuestsNotification badge) where T : QuestsViewPanelController
        {
            GameObject panel = Build.Node(name, parent.transform);
            UILabel completed = NLabel(panel, "Completed", "");
            GameObject list = Build.Node("List", panel.transform);
            GameObject row = Build.Node("Quest", list.transform);
            // The quest row holds three states: an in-progress label, a Claim button and a Claimed
            // label.
            QuestView view = Build.Add<QuestView>(row, "textName", NLabel(row, "Name", ""), "textDescription", NLabel(row, "Description", ""),
                "textRewardValue", NLabel(row, "Reward", ""), "buttonNotCompleted", NLabel(row, "NotCompleted", "IN PROGRESS").gameObject,
                "buttonCompleted", NButton(row, "Claim", "CLAIM"), "buttonClaimed", NLabel(row, "Claimed", "CLAIMED").gameObject);
            // The Claim button is found by the name NButton gave it.
            OnClick(row.transform.Find("Claim").gameObject, view, "ClaimReward");
            QuestListView listView = Build.Add<QuestListView>(list, "originalQuestView", view);
            // Viewing a quest list refreshes the unclaimed badge.
            Dispatcher(listView, "onViewedQuestsList").AddPersistentCall(badge, "Refresh");
            return Build.Add<T>(panel, "questListView", listView, "statisticalLabel", completed);
        }

        // ---------------------------------------------------------------- small shapes

        /// <summary>A component's serialized event (a private field, possibly of a base class), to wire calls to it.</summary>
        static OrderedEventDispatcher Dispatcher(Component owner, string field)
        {
            // Type.GetField with NonPublic does not return private fields declared on a base
            // class, so the loop climbs base types one at a time. If no type declares the field, t
            // reaches null and the call throws.
            for (Type t = owner.GetType(); ; t = t.BaseType)
            {
                var f = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                // A field that exists but holds null yields null.
                if (f != null) return (OrderedEventDispatcher)f.GetValue(owner);
            }
        }

        static Text Label(GameObject parent, string name, string text)
        {
            Text label = Build.Node(name, parent.transform).AddComponent<Text>();
            label.text = text;
            return label;
        }

        static Button Button(GameObject parent, string name, string text)
        {
            Button button = Build.Node(name, parent.transform).AddComponent<Button>();
            // The caption is a child Text named "Label".
            Label(button.gameObject, "Label", text);
            return button;
        }

        static AudioSource Source(GameObject go)
        {
            AudioSource source = go.AddComponent<AudioSource>();
            // Play on awake is off, so sounds play only when a component triggers them.
            source.playOnAwake = false;
            return source;
        }

        static UILabel NLabel(GameObject parent, string name, string text)
        {
            UILabel label = Build.Node(name, parent.transform).AddComponent<UILabel>();
            label.text = text;
            return label;
        }

        static UISprite Sprite(GameObject parent, string name, string sprite, UIAtlas atlas = null)
        {
            // With no sprite name and no atlas given, both stay null.
            UISprite s = Build.Node(name, parent.transform).AddComponent<UISprite>();
            s.spriteName = sprite;
            s.atlas = atlas;
            return s;
        }

        /// <summary>An NGUI button with a label.</summary>
        static GameObject NButton(GameObject parent, string name, string text)
        {
            // Made active, with a UIButton and a child UILabel caption.
            GameObject button = Build.Node(name, parent.transform, true, typeof(UIButton));
            NLabel(button, "Label", text);
            return button;
        }

        /// <summary>Adds the button's click calls (target, method name, ...), as wired in the editor.</summary>
        static void OnClick(GameObject button, params object[] targetsAndMethods)
        {
            // Arguments are read in pairs of target and method. Six arguments give three delegates
            // at i = 0, 2 and 4, and a trailing unpaired argument is ignored. The targets must be
            // MonoBehaviours and the method names strings, or the casts throw.
            for (int i = 0; i + 1 < targetsAndMethods.Length; i += 2)
                button.GetComponent<UIButton>().onClick.Add(new EventDelegate((MonoBehaviour)targetsAndMethods[i], (string)targetsAndMethods[i + 1]));
        }
    }
}
