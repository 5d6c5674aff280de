// The host's world-map part for the global upgrades and the wiki: the upgrade popup with its tiers, the upgrade tutorial steps and
// instruction popup, the buttons that open them, and the wiki prefab with its tabs, lists and content panel.
using System.Collections.Generic;
using UnityEngine;
using WorldMap;
using B = Host.Build;
using static Host.WorldMapScene;

namespace Host
{
    /// <summary>
    /// Build loads WikiPath through Resources, so Register, which installs the factory for that
    /// path, must run first. The popups Build creates start inactive and are handed to the root's
    /// UIRootController.
    /// </summary>
    public static class UpgradesWikiHost
    {
        const string WikiPath = "WorldMap/Wiki";

        public static void Register()
        {
            // Each load of this asset creates fresh user data with its own empty
            // GlobalUpgradeProgress.
            Engine.RegisterAsset("UserDataScriptableObject", () =>
            {
                UserDataScriptableObject data = ScriptableObject.CreateInstance<UserDataScriptableObject>();
                B.Set(data, "globalUpgradeProgress", ScriptableObject.CreateInstance<Middle.GlobalUpgradeProgress>());
                return data;
            });
            // The Wiki method is the factory, so the wiki is built only when WikiPath is first
            // loaded.
            Engine.RegisterAsset(WikiPath, Wiki);
        }

        /// <summary>Adds the upgrade popup, its tutorial, the instruction popup and the Upgrade and Wiki buttons under the root, and hands them to its UIRootController.</summary>
        public static void Build(Transform root)
        {
            UpgradePopupController popup = UpgradePopup(root);
            // The instruction popup starts inactive beside the upgrade popup. Its controller
            // reaches UIRootController in the last line.
            GameObject instruction = B.Node("UpgradeTutorialPopup", root, false);
            UpgradeTutorialPopupController instructionPopup = instruction.AddComponent<UpgradeTutorialPopupController>();
            Label(instruction.transform, "Text", "Stars from missions buy upgrades. Choose one option in a tier and raise it to level 3 to open the next tier.");
            Button(instruction.transform, "Close", instructionPopup, "Close");

            GameObject upgrade = B.Node("Upgrade", root);
            upgrade.AddComponent<UpgradePopupButtonController>();
            // Opening draws the popup from the stars; the click also passes the tutorial that points at the button.
            Button(upgrade, popup, "RefreshUi").onClick.Add(new EventDelegate(Tutorial<TutorialGlobalUpgradeButton>(upgrade.transform, "Tap here to spend your stars on upgrades"), "PassTutorial"));
            // The Wiki button is only a node with its controller, and no click is wired here.
            B.Node("Wiki", root, true, typeof(WikiButtonController));

            // The root must carry a UIRootController. The wiki passed here is the prefab loaded
            // from WikiPath, not an instance of it.
            B.Set(root.GetComponent<UIRootController>(), "upgradePopup", popup, "upgradeTutorialPopup", instructionPopup, "wiki", Resources.Load<GameObject>(WikiPath));
        }

        static UpgradePopupController UpgradePopup(Transform root)
        {
            GameObject go = B.Node("UpgradePopup", root, false);
            UpgradePopupController popup = go.AddComponent<UpgradePopupController>();
            Button(go.transform, "Close", popup, "Close");
            Button(go.transform, "Help", popup, "ShowInstruction");
            TutorialGlobalUpgradePanel panelTutorial = Tutorial<TutorialGlobalUpgradePanel>(go.transform, "Choose an upgrade in the first tier");

            GameObject tiers = B.Node("Tiers", go.transform, true, typeof(UIPanel), typeof(UIScrollView));
            List<TierController> tierControllers = new List<TierController>();
            // The tier count comes from the parameter table. Each tier sits 200 below the one
            // before it, so Tier3 (index 2) is at y -400 inside the scroll view.
            for (int tier = 0; tier < GlobalUpgradeParameter.Instance.GetNumberOfTier(); tier++)
            {
                GameObject t = B.Node("Tier" + (tier + 1), tiers.transform);
                t.transform.localPosition = new Vector3(0f, -200f * tier, 0f);
                TierOptionController[] options = new TierOptionController[2];
                // Options are numbered 1 and 2 in names and sprites but stored at index option -
                // 1.
                for (int option = 1; option <= 2; option++)
                {
                    GameObject o = B.Node("Option" + option, t.transform);
                    UISprite sprite = o.AddComponent<UISprite>();
                    sprite.spriteName = "upgrade_option";
                    // The assignment inside the call stores the new controller in the array before
                    // Button wires SetAsSelectedSkill to it, so the Set below finds it.
                    UIButton button = Button(o, options[option - 1] = o.AddComponent<TierOptionController>(), "SetAsSelectedSkill");
                    // Pressing any option in any tier passes the panel tutorial.
                    button.onClick.Add(new EventDelegate(panelTutorial, "PassTutorial"));
                    B.Set(options[option - 1], "sprite", sprite, "button", button, "icon", Sprite(o.transform, "Icon", "upgrade_" + tier + "_" + option),
                        "normalSpriteName", "upgrade_option", "selectedSpriteName", "upgrade_option_selected",
                        "normalSpriteSize", new Vector2(120f, 120f), "selectedSpriteSize", new Vector2(140f, 140f),
                        "levelMark1", Sprite(o.transform, "Level1", "level_mark").gameObject, "levelMark2", Sprite(o.transform, "Level2", "level_mark").gameObject,
                        "levelMark3", Sprite(o.transform, "Level3", "level_mark").gameObject);
                }
                // Every tier gets a maxLevel of 6 and its own "Stars" label.
                tierControllers.Add(B.Add<TierController>(t, "option1", options[0], "option2", options[1], "tofenleFenLabel", Label(t.transform, "Stars", ""), "maxLevel", 6));
            }

            // The selected-skill details live under this inactive wrapper. The NotSelected label
            // stands in when nothing is chosen.
            GameObject selected = B.Node("Selected", go.transform, false);
            GameObject confirm = B.Node("ConfirmTutorial", go.transform, false);
            Label(confirm.transform, "Text", "New: global upgrades! Read how they work?");
            // The confirm popup starts hidden and is given to the tutorial as tutorialObject.
            TutorialGlobalUpgradeInstruction instructionTutorial = B.Add<TutorialGlobalUpgradeInstruction>(B.Node("TutorialGlobalUpgradeInstruction", go.transform), "tutorialObject", confirm);
            // Each answer passes the tutorial first. Yes then shows the instruction, and No hides
            // the confirm popup, each as a second call after the button's own.
            Button(confirm.transform, "Yes", instructionTutorial, "PassTutorial").onClick.Add(new EventDelegate(popup, "ShowInstruction"));
            Button(confirm.transform, "No", instructionTutorial, "PassTutorial").onClick.Add(new EventDelegate(popup, "HideConfirmTutorialPopup"));
            // Upgrade and Reset each add RefreshUi after their own action, so the labels and marks
            // are redrawn from the changed state.
            UIButton upgrade = Button(go.transform, "UpgradeButton", popup, "UpgradeCurrentOption");
            upgrade.onClick.Add(new EventDelegate(popup, "RefreshUi"));
            UIButton reset = Button(go.transform, "Reset", popup, "ResetUpgrade");
            reset.onClick.Add(new EventDelegate(popup, "RefreshUi"));
            // resetCost is 20 and the reset label's text is the literal "20", so changing one
            // means changing the other.
            B.Set(popup, "resetCost", 20, "starsLabel", Label(go.transform, "Stars", ""), "diamondsLabel", Label(go.transform, "Diamonds", ""),
                "selectedRegionWrapper", selected, "notSelectedObject", Label(go.transform, "NotSelected", "Choose an upgrade").gameObject,
                "selectedSkillTitle", Label(selected.transform, "Title", ""), "selectedSkillDescription", Label(selected.transform, "Description", ""),
                "selectedSkillIcon", Sprite(selected.transform, "Icon", ""), "selectedSkillLevel1", Sprite(selected.transform, "Level1", "level_mark").gameObject,
                "selectedSkillLevel2", Sprite(selected.transform, "Level2", "level_mark").gameObject, "selectedSkillLevel3", Sprite(selected.transform, "Level3", "level_mark").gameObject,
                "upgradeButton", upgrade, "upgradeCostLabel", Label(upgrade.transform, "Cost", ""), "resetButton", reset, "resetCostLabel", Label(reset.transform, "Cost", "20"),
                "tierControllers", tierControllers, "uIScrollView", tiers.GetComponent<UIScrollView>(), "confirmTutorialPopup", confirm);
            return popup;
        }

        /// <summary>The wiki popup: tabs for towers, enemies and weapons, a list of item buttons per tab, the item's content panel and the tab's background.</summary>
        static GameObject Wiki()
        {
            // The wiki is built inactive and without a parent.
            GameObject go = B.Node("Wiki", null, false);
            WikiPopupController popup = go.AddComponent<WikiPopupController>();
            Button(go.transform, "Close", popup, "Close");
            GameObject backgrounds = B.Node("Backgrounds", go.transform);
            // The background order is tower, enemy, weapon. It must match the indices 0, 1 and 2
            // that Tab passes to SetupBackground.
            WikiBackgroundController background = B.Add<WikiBackgroundController>(backgrounds, "listBG", new List<GameObject> {
                B.Node("TowerBackground", backgrounds.transform, false), B.Node("EnemyBackground", backgrounds.transform, false), B.Node("WeaponBackground", backgrounds.transform, false) });

            // The Tabs node is created as the first argument, before the list, because Tab looks
            // it up with Find("Tabs"). Building the list first would give Tab a null parent.
            B.Add<ToggleGroupController>(B.Node("Tabs", go.transform), "listMember", new List<ToggleMemberController> {
                Tab<WikiTowerTabController>(go.transform, "Towers", background, 0), Tab<WikiEnenmyTabController>(go.transform, "Enemies", background, 1),
                Tab<WikiWeaponTabController>(go.transform, "Weapons", background, 2) });

            GameObject content = B.Node("Content", go.transform);
            // There are three stat rows, each with a Name and a Value label, which map in order to
            // progressName0–2 and progressContent0–2.
            GameObject[] stats = { B.Node("Stat1", content.transform), B.Node("Stat2", content.transform), B.Node("Stat3", content.transform) };
            B.Add<WikiItemContentController>(content, "itemName", Label(content.transform, "Name", ""), "itemDescription", Label(content.transform, "Description", ""),
                "image", Sprite(content.transform, "Image", ""), "imageBg", Sprite(content.transform, "ImageBackground", ""),
                "progressName0", Label(stats[0].transform, "Name", ""), "progressName1", Label(stats[1].transform, "Name", ""), "progressName2", Label(stats[2].transform, "Name", ""),
                "progressContent0", Label(stats[0].transform, "Value", ""), "progressContent1", Label(stats[1].transform, "Value", ""), "progressContent2", Label(stats[2].transform, "Value", ""));

            // Each list is built by List with its own kind flag. The shared content controller is
            // passed in as well.
            B.Add<WikiPopupManager>(go, "wikiScrollViewTowerController", List<WikiScrollViewTowerController, WikiTowerButtonController>(go.transform, "TowerList", "forTower"),
                "wikiScrollViewEnemyController", List<WikiScrollViewEnemyController, WikiEnemyButtonController>(go.transform, "EnemyList", "forEnemy"),
                "wikiScrollViewWeaponController", List<WikiScrollViewWeaponController, WikiWeaponButtonController>(go.transform, "WeaponList", "forWeapon"),
                "wikiItemContentController", content.GetComponent<WikiItemContentController>());
            return go;
        }

        /// <summary>A tab under the popup's "Tabs" group; selecting it also shows its background.</summary>
        static ToggleMemberController Tab<T>(Transform popup, string name, WikiBackgroundController background, int index) where T : WikiTabController
        {
            GameObject tab = B.Node(name, popup.Find("Tabs"), true, typeof(UISprite));
            tab.GetComponent<UISprite>().spriteName = "wiki_tab_" + name.ToLowerInvariant();
            ToggleMemberController member = tab.AddComponent<ToggleMemberController>();
            // Selecting the tab calls SetupBackground with its index.
            member.onSelected.Add(new EventDelegate(background, "SetupBackground", index));
            tab.AddComponent<T>();
            return member;
        }

        /// <summary>A closed list of one kind: its scroll view, the grid whose first button the list copies per item.</summary>
        static TList List<TList, TButton>(Transform parent, string name, string kindFlag) where TList : WikiScrollView where TButton : WikiItemButton
        {
            // The list starts inactive. Its grid holds a single "Item" template that becomes
            // item0.
            GameObject go = B.Node(name, parent, false, typeof(UIPanel), typeof(UIScrollView));
            GameObject grid = B.Node("Grid", go.transform, true, typeof(ToggleGroupController));
            GameObject item = B.Node("Item", grid.transform, true, typeof(ToggleMemberController));
            TButton button = B.Add<TButton>(item, "icon", Sprite(item.transform, "Icon", ""));
            // The kind flag is a field name such as "forTower", set to true on the list.
            return B.Add<TList>(go, "item0", button, "contend", grid, kindFlag, true);
        }

        static T Tutorial<T>(Transform parent, string text) where T : TutorialUnit
        {
            // The tutorial object is named after its type, for example
            // "TutorialGlobalUpgradePanel".
            return WorldMapScene.Tutorial<T>(parent, typeof(T).Name, text);
        }
    }
}
