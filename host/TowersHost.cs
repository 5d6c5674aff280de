// The host's part of the battle scene for towers and their bullets and explosions, the tower bar and the tower popups (issues 11, 12).
using System.Collections.Generic;
using Gameplay;
using GeneralVariable;
using Parameter;
using UnityEngine;
using UnityEngine.UI;
using B = Host.Build;
using static Host.Build;

namespace Host
{
    /// <summary>
    /// Register and Build must run in that order: Build calls Resources.Load on paths that Register
    /// registers, such as Towers + "TowerRange", "Prefabs/Bullets/FreezeArrow" and
    /// "Prefabs/Bullets/ToxicSmoke". Register only stores factories, so no tower or bullet is made
    /// until its path is loaded.
    /// </summary>
    public static class TowersHost
    {
        /// <summary>
        /// Towers is the prefix shared by the five sound paths, the range prefab and Sfx, so all
        /// three must change together. Slots gives the bar slots the names "Slot0" to "Slot5".
        /// </summary>
        const string Towers = "Prefabs/Towers/", Slots = "Slot";
        /// <summary>
        /// Ids run 0 to 14 and levels 0 to 4, so Register adds 15 × 5 = 75 tower factories and 75
        /// bullet factories. The last level is index 4, which is the level the ultimate checks
        /// below test.
        /// </summary>
        const int TowerCount = 15, LevelCount = 5, BarSlots = 6;
        /// <summary>Towers that attack nothing themselves: the enhancer and the repair tower.</summary>
        static readonly int[] Supports = { 9, 13 };

        /// <summary>Registers the prefabs and assets this part loads through Resources.</summary>
        public static void Register()
        {
            // Each sound is registered at Towers + "Sfx_" + name and built with a lowercased clip
            // name. For example, "Upgrade" gives the path "Prefabs/Towers/Sfx_Upgrade" and the
            // clip "sfx_tower_upgrade". Sfx later loads the same path, so the names here must
            // match the names that Tower passes to Sfx.
            foreach (string sfx in new[] { "Upgrade", "Hellfire", "Place", "Denied", "Fire" })
            {
                // The lambda captures this copy, so each factory keeps the name of its own
                // iteration.
                string name = sfx;
                Engine.RegisterAsset(Towers + "Sfx_" + name, () => Sound("sfx_tower_" + name.ToLower()));
            }
            for (int id = 0; id < TowerCount; id++)
                for (int level = 0; level < LevelCount; level++)
                {
                    // A for loop shares one variable across all its iterations. Without these
                    // copies, every lambda would run after the loops end and see id 15 and level
                    // 5.
                    int i = id, l = level;
                    Engine.RegisterAsset(PrefabName.Instance.GetTowerPrefabName(i, l), () => Tower(i, l));
                    Engine.RegisterAsset(PrefabName.Instance.GetBulletPrefabName(i, l), () => Bullet(i, l));
                }
            // Only explosion index 0 is registered. Its controller gets a timeLife value of 0.5.
            Engine.RegisterAsset(PrefabName.Instance.GetExplosionPrefabName(0), () =>
                B.Add<ExplosionController>(Art("Explosion_0", null, "explosion", 60), "timeLife", 0.5f).gameObject);
            Engine.RegisterAsset("Prefabs/Bullets/FreezeArrow", () => Art("FreezeArrow", null, "freeze_arrow", 20).AddComponent<ExtendBulletIceController>().gameObject);
            Effect<EffectBurningController>(EffectKey.EffectBurning);
            Effect<FreezeFxController>(EffectKey.FreezeFx);
            Effect<GlueEffectController>(EffectKey.GlueEffect_L);
            Engine.RegisterAsset("Effects/" + EffectKey.Smudge2, () =>
            {
                GameObject smudge = Art("Smudge2", null, "smudge", 40);
                smudge.GetComponent<SpriteRenderer>().material = new Material("Sprites-Default");
                return B.Add<SmudgeEffectController>(smudge, "effectKey", EffectKey.Smudge2).gameObject;
            });
            Engine.RegisterAsset("Prefabs/Bullets/ToxicSmoke", () => B.Add<CircleCollider2D>(Art("ToxicSmoke", null, "toxic_smoke", 60), "m_IsTrigger", true)
                .gameObject.AddComponent<ToxicSmokeController>().gameObject);
            Effect<ElectricClearBuffEffectController>(EffectKey.EffectElectricClearBuff_S);
            Effect<ElectricClearBuffEffectController>(EffectKey.EffectElectricClearBuff_M);
            Effect<ElectricClearBuffEffectController>(EffectKey.EffectElectricClearBuff_L);
            // The range prefab holds both a max and a min circle, and haveRangeAttackMin is set to
            // true. Build hands this one prefab to every GameplayManager.
            Engine.RegisterAsset(Towers + "TowerRange", () =>
            {
                GameObject range = B.Node("TowerRange");
                return B.Add<TowerRangeController>(range, "haveRangeAttackMin", true, "rangeAttackMax", Circle("RangeAttackMax", range.transform),
                    "rangeAttackMin", Circle("RangeAttackMin", range.transform)).gameObject;
            });
        }

        /// <summary>Adds this part's objects to the battle scene (runs after GameplayScene.Build's own objects, before any Awake).</summary>
        public static void Build()
        {
            // Every GameplayManager in the scene gets the same TowerRange prefab, loaded once per
            // manager from the path registered above.
            foreach (GameplayManager manager in Object.FindObjectsOfType<GameplayManager>())
                B.Set(manager, "prefabTowerRange", Resources.Load<GameObject>(Towers + "TowerRange"));
            // GameObject.Find returns null when no "Pools" object exists, so this line needs that
            // object in the scene or .transform throws.
            B.Node("Explosions", GameObject.Find("Pools").transform).AddComponent<SpawnExplosion>();
            // A one-entry table links the FreezeArrow bullet type to the prefab registered in
            // Register.
            B.Set(Object.FindObjectOfType<SpawnBullet>(), "extendBulletsKeyPrefab", new[] { new ExtendBulletKeyValue {
                extendBulletType = ExtendBulletType.FreezeArrow, pooledExtendBullet = Resources.Load<BulletModel>("Prefabs/Bullets/FreezeArrow") } });
            B.Set(Object.FindObjectOfType<SpawnToxicSmoke>(), "tsPrefabs", Resources.Load<ToxicSmokeController>("Prefabs/Bullets/ToxicSmoke"));
            // The box centre is at (-4.5, -1.5) and its size is 1.5 × 1.5. With the collider's
            // default zero offset, it covers x from -5.25 to -3.75 and y from -2.25 to -0.75.
            GameObject blocked = B.Node("BlockedArea", null, true, typeof(BoxCollider2D));
            blocked.transform.position = new Vector3(-4.5f, -1.5f);
            B.Set(blocked.GetComponent<BoxCollider2D>(), "m_Size", new Vector2(1.5f, 1.5f));
            // Both objects are found by path under "Canvas". A missing one gives null, and
            // TowerBar or Popup then throws on it.
            TowerBar(GameObject.Find("Canvas/TowerBar"));
            Popup(GameObject.Find("Canvas/UpgradeTowerPopup"));
        }

        /// <summary>The tower bar: one slot per tower the loadout may hold, each with its price, icon, air icon, lock and empty
        /// marks and a collider to press; the icons of every tower.</summary>
        static void TowerBar(GameObject bar)
        {
            // The icon index equals the tower id: icon_tower_0 to icon_tower_14.
            List<Sprite> icons = new List<Sprite>();
            for (int id = 0; id < TowerCount; id++) icons.Add(new Sprite("icon_tower_" + id));
            B.Add<ListTowerIconController>(bar, "listIconSprite", icons);
            List<TowerChooseController> slots = new List<TowerChooseController>();
            // The slots sit at x = -3 + 1.2·i, so slot 0 is at -3, slot 5 at 3, and all are at y
            // -3.1. Changing BarSlots without changing the step moves the row off centre.
            for (int i = 0; i < BarSlots; i++)
            {
                GameObject slot = Ui(Slots + i, bar.transform, typeof(BoxCollider2D));
                slot.transform.localPosition = new Vector3(-3f + 1.2f * i, -3.1f);
                B.Set(slot.GetComponent<BoxCollider2D>(), "m_Size", new Vector2(1f, 1f));
                Text price = Ui("Price", slot.transform, typeof(Text)).GetComponent<Text>();
                slots.Add(B.Add<TowerChooseController>(slot, "priceText", price, "towerIcon", Ui("Icon", slot.transform, typeof(Image)).GetComponent<Image>(),
                    "airIcon", Ui("Air", slot.transform, typeof(Image)), "lockIcon", Ui("Lock", slot.transform, typeof(Image)),
                    "emptyIcon", Ui("Empty", slot.transform, typeof(Image))));
            }
            // Find("Lock") relies on the child name given just above. Every lock starts hidden.
            foreach (TowerChooseController slot in slots) slot.transform.Find("Lock").gameObject.SetActive(false);
            // The group receives the slots in bar order, Slot0 first.
            B.Add<GroupChooseTowerController>(bar, "lstTowerChooseController", slots);
        }

        /// <summary>The tapped tower's popup: its title, the upgrade buttons (next level, the two ultimate branches, the
        /// second's lock), sell, hellfire, the next level's information and the tower information and ultimate-2 warning popups.</summary>
        static void Popup(GameObject popup)
        {
            Transform p = popup.transform;
            // The panel is centred at (4.5, -1) with a 3 × 3 size. It holds the title, every
            // button and the next-level info.
            GameObject panel = Ui("Panel", p);
            panel.transform.localPosition = new Vector3(4.5f, -1f);
            ((RectTransform)panel.transform).sizeDelta = new Vector2(3f, 3f);
            GroupControllTowerButtons group = panel.AddComponent<GroupControllTowerButtons>();
            List<ControllTowerButtonController> buttons = new List<ControllTowerButtonController>();
            UpgradeTowerButtonController[] upgrades = new UpgradeTowerButtonController[3];
            // The index picks both the name and the level value: Upgrade gets 1, Ultimate1 gets 3
            // and Ultimate2 gets 4. upgrades[2] is the Ultimate2 button that gets the lock icon
            // below.
            string[] names = { "Upgrade", "Ultimate1", "Ultimate2" };
            for (int i = 0; i < 3; i++)
            {
                // Each upgrade button starts with the caption "0".
                GameObject button = Button(names[i], panel.transform, "0");
                upgrades[i] = B.Add<UpgradeTowerButtonController>(button, "group", group, "confirmObject", Confirm(button), "level", new[] { 1, 3, 4 }[i]);
                Wire(button, upgrades[i], "OnClick");
                buttons.Add(upgrades[i]);
            }
            // Sell is appended after the three upgrades, so listControllButton holds four entries
            // in the order Upgrade, Ultimate1, Ultimate2, Sell. Hellfire and Info are not in the
            // list.
            GameObject sell = Button("Sell", panel.transform, "SELL");
            SellButtonController sellButton = B.Add<SellButtonController>(sell, "group", group, "confirmObject", Confirm(sell));
            Wire(sell, sellButton, "OnClick");
            buttons.Add(sellButton);
            B.Set(group, "listControllButton", buttons);
            GameObject hellfire = Button("Hellfire", panel.transform, "HELLFIRE");
            // The Ready image and the Fill image are both children of the hellfire button and go
            // to its controller, beside the button's own Text.
            GameObject ready = Ui("Ready", hellfire.transform, typeof(Image));
            Wire(hellfire, B.Add<HellfireButtonController>(hellfire, "buttonLabel", hellfire.GetComponentInChildren<Text>(),
                "fillImage", Ui("Fill", hellfire.transform, typeof(Image)).GetComponent<Image>(), "readyImage", ready), "OnClick");
            GameObject info = Button("Info", panel.transform, "INFO");
            GameObject nextLevel = Ui("NextLevel", panel.transform);

            // The information and warning popups hang from the popup root, not from the panel.
            // Hiding the panel therefore does not hide them, and each has its own Close button.
            GameObject information = Ui("TowerInformation", p);
            TowerInformationPopupController informationPopup = information.AddComponent<TowerInformationPopupController>();
            Wire(Button("Close", information.transform, "CLOSE"), informationPopup, "Close");
            GameObject warning = Ui("WarningUlti2Lock", p);
            Label("Text", warning.transform, "Unlock the second ultimate in the shop first");
            WarningUlti2LockPopupController warningPopup = warning.AddComponent<WarningUlti2LockPopupController>();
            Wire(Button("Close", warning.transform, "CLOSE"), warningPopup, "Close");

            // The popup object must already carry an UpgradeTowerPopupController. GetComponent
            // returns null otherwise, and the Set below has no target.
            UpgradeTowerPopupController popupController = popup.GetComponent<UpgradeTowerPopupController>();
            // The labels are created inside the argument list, left to right. ulti2LockIcon is a
            // "Lock" image placed inside the Ultimate2 button.
            B.Set(popupController, "panel", group, "titleText", Label("Title", panel.transform, ""), "sellText", sell.GetComponentInChildren<Text>(),
                "nextLevelInfo", nextLevel, "nextLevelText", Label("Text", nextLevel.transform, ""), "upgradeButtons", upgrades,
                "ulti2LockIcon", Ui("Lock", upgrades[2].transform, typeof(Image)), "hellfireButton", hellfire.GetComponent<HellfireButtonController>(),
                "warningUlti2Lock", warningPopup, "towerInformation", informationPopup,
                "towerInformationText", Label("Text", information.transform, ""));
            // Info is wired here, once the popup controller is known, to open the tower
            // information.
            Wire(info, popupController, "OpenTowerInformation");
            // All three start hidden. Hiding the panel also hides every button in it.
            panel.SetActive(false);
            information.SetActive(false);
            warning.SetActive(false);
        }

        /// <summary>A tower at a level: sprite, trigger collider, model, buffs, hellfire marker, sounds, drag-to-build, target finding and
        /// turning, its attack (a bullet at a time, along the electric tower's beam; or the beam of the laser and lightning towers)
        /// and the link to other towers.</summary>
        static GameObject Tower(int id, int level)
        {
            // The parameter is used only for angularVelocity, so the support towers read it
            // without using it.
            Parameter.Tower parameter = TowerParameter.Instance.GetTowerParameter(id, level);
            // The name and sprite carry both id and level, for example "Tower_3_2" and
            // "tower_3_2", so each level has its own art. The gun sprite, by contrast, depends
            // only on the id.
            GameObject tower = Art("Tower_" + id + "_" + level, null, "tower_" + id + "_" + level, 80);
            tower.tag = "tower";
            // The trigger circle has a radius of 0.4.
            B.Add<CircleCollider2D>(tower, "m_Radius", 0.4f, "m_IsTrigger", true);
            GameObject gun = Art("Gun", tower.transform, "gun_" + id, 60);
            // The barrel is a child of the gun, 0.3 below its pivot, so it turns with the gun.
            // Bullets and beams take it as their fire point.
            Transform barrel = B.Node("Barrel", gun.transform).transform;
            barrel.localPosition = new Vector3(0, -0.3f);
            // The Size circle starts hidden and is passed to the model as sizeObject.
            GameObject size = Circle("Size", tower.transform);
            size.SetActive(false);
            // The hellfire node starts inactive. Its mark sprite and controller are created under
            // it.
            GameObject hellfire = B.Node("Hellfire", tower.transform, false);
            Art("Mark", hellfire.transform, "hellfire_mark", 100);
            B.Add<TowerModel>(tower, "id", id, "level", level, "buffsHolder", tower.AddComponent<BuffsHolder>(), "gun", gun.transform,
                "gunBarrel", barrel, "sizeObject", size, "hellfireMarker", hellfire.AddComponent<HellfireController>());
            B.Add<TowerSoundController>(tower, "upgradeStartSfxPrefab", Sfx("Upgrade"), "hellfireStartSfxPrefab", Sfx("Hellfire"),
                "placeSfxPrefab", Sfx("Place"), "deniedSfxPrefab", Sfx("Denied"), "attackEfxPrefab", new[] { Sfx("Fire") });
            B.Add<BuyTower>(tower, "chassisSprite", tower.GetComponent<SpriteRenderer>(), "gunSprite", gun.GetComponent<SpriteRenderer>());
            tower.AddComponent<TowerFindEnemyController>();
            // IndexOf returns -1 for ids not in Supports. Ids 9 and 13 therefore get no turning,
            // attack, recoil or ultimate, and fall to their own branches.
            if (System.Array.IndexOf(Supports, id) < 0)
            {
                B.Add<TowerLookAtEnemy>(tower, "gun", gun.transform, "angularVelocity", (float)parameter.angularVelocity);
                // Id 6 gets a laser and id 12 gets a LineRenderer with Lighting. Returning early
                // means beam towers get no single-target attack, recoil or Ultimate call.
                if (id == 6 || id == 12)
                {
                    B.Add<TowerAttackBeamController>(tower, "beam", id == 6 ? (AnimationController)Laser(tower.transform, barrel)
                        : B.Node("Beam", barrel, true, typeof(LineRenderer)).AddComponent<Lighting>());
                    return Link(tower);
                }
                TowerAttackSingleTargetController attack = tower.AddComponent<TowerAttackSingleTargetController>();
                // Only id 4 gives its single-target attack an electric beam: a laser plus an arc
                // line on the barrel, both under an ElectricBeam node.
                if (id == 4) B.Set(attack, "beam", B.Add<LazerElectric>(B.Node("ElectricBeam", tower.transform), "lazer", Laser(tower.transform, barrel),
                    "electric", B.Node("Arcs", barrel, true, typeof(LineRenderer)).AddComponent<ElectricAnimation>()));
                B.Add<TowerGunRecoilController>(tower, "gun", gun.transform, "useFireAnimation", true);
                // Ultimate runs only for non-support, non-beam towers, because it needs the
                // single-target attack.
                Ultimate(tower, id, level, attack);
            }
            else if (id == 9) Enhancer(tower);
            else if (id == 13)
                B.Add<TowerSkillClearNeighborNegativeBuff>(tower, "neighborTowers", B.Add<NeighborTowers>(tower, "numberOfNeighbors", 4));
            return Link(tower);
        }

        /// <summary>The tower's link line to other towers.</summary>
        static GameObject Link(GameObject tower)
        {
            // The line node carries both a LineRenderer and a BoxCollider2D. The end-line sprite
            // is placed on the tower itself, not on the line.
            GameObject line = B.Node("Line", tower.transform, true, typeof(LineRenderer), typeof(BoxCollider2D));
            B.Add<TowerInteractionsController>(tower, "lineConnection", B.Add<LineTowerConnectionController>(line,
                "endLineEffect", Art("EndLine", tower.transform, "line_end", 20), "nodeParticle", B.Node("Nodes", line.transform).AddComponent<ParticleSystem>()));
            return tower;
        }

        /// <summary>The laser's beam: a line from the barrel to the target with its start and end sparks and its sound.</summary>
        static LazeController Laser(Transform tower, Transform barrel)
        {
            // The beam sits under the tower rather than the barrel, so it does not turn with the
            // gun. The barrel is passed as firePosition instead.
            GameObject beam = B.Node("Beam", tower, true, typeof(LineRenderer));
            B.Add<TowerEffectSoundController>(beam, "attackEfxPrefab", new[] { Sfx("Fire") });
            UnityAnimation[] sparks = new UnityAnimation[2];
            // Index 0 becomes the Start sparks and index 1 the End sparks, which matches
            // effectStart and effectEnd below.
            for (int i = 0; i < 2; i++)
                sparks[i] = B.Node(i == 0 ? "Start" : "End", beam.transform, true, typeof(ParticleSystem), typeof(ParticleSystemRenderer)).AddComponent<UnityAnimation>();
            return B.Add<LazeController>(beam, "effectStart", sparks[0], "effectEnd", sparks[1], "firePosition", barrel);
        }

        /// <summary>The skill components of the ultimate towers, their events wired as the prefab wires them: the freeze
        /// arrow (1, branch 2) fires with the tower, slow-and-clear (4, branch 2) and burn on hit (5 branch 1, 14 branch 2)
        /// arm the bullets they fire.</summary>
        static void Ultimate(GameObject tower, int id, int level, TowerAttackSingleTargetController attack)
        {
            // These checks look only at id and level. For example, id 1 at level 4, the last
            // level, gets the freeze skill, and setting onFire replaces whatever event the attack
            // held before.
            if (id == 1 && level == 4)
                B.Set(attack, "onFire", Dispatcher(B.Add<TowerSkillShortFreezeBullet>(tower, "buffKey", BuffConstants.Freeze), "Attack"));
            // The tower-side part of id 4's level-4 ultimate. Its bullet-side part is added in
            // Bullet with the same id and level test.
            if (id == 4 && level == 4) tower.AddComponent<TowerSkillIncreaseSlow>();
            // Id 5 reaches this ultimate at level 3, but id 14 only at level 4. Bullet repeats the
            // same test, so both places must change together.
            if ((id == 5 && level == 3) || (id == 14 && level == 4)) tower.AddComponent<Tower5Ultimate0>();
        }

        /// <summary>The enhancer: every 2 s it adds its damage buff (the table's bonus percent, its hellfire one during hellfire)
        /// to its attacking neighbours in range.</summary>
        static void Enhancer(GameObject tower)
        {
            // The enhancer's neighbour search uses 2 as its count, while the repair tower's uses
            // 4. The attacker-only component sits beside it.
            NeighborTowers neighbors = B.Add<NeighborTowers>(tower, "numberOfNeighbors", 2, "isForEnhancerTower", true);
            tower.AddComponent<NeighborTowersAttackerOnly>();
            // Both skills share one neighbour set. The normal one carries 10 percent and the
            // hellfire one 20 percent, and each keeps its own buff list.
            TowerSkillAddBuffToNeighbors normal = BuffToNeighbors(tower, neighbors, 10f), hellfire = BuffToNeighbors(tower, neighbors, 20f);
            B.Add<TowerSkillEnhancer>(tower, "onActivate", Dispatcher(normal, "AddBuff"), "onActivateHellfire", Dispatcher(hellfire, "AddBuff"));
        }

        static TowerSkillAddBuffToNeighbors BuffToNeighbors(GameObject tower, NeighborTowers neighbors, float percent)
        {
            // The animation list is set to a new empty list.
            TowerSkillAddBuffToNeighbors skill = B.Add<TowerSkillAddBuffToNeighbors>(tower, "neighborTowers", neighbors, "isForEnhancerTower", true,
                "animationAttack", new List<AnimationController>());
            // The private "buffs" field is read through reflection and used as a list. If the
            // field is missing or holds null, this line or the GetType below throws.
            System.Collections.IList buffs = (System.Collections.IList)typeof(TowerSkillAddBuffToNeighbors).GetField("buffs",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(skill);
            // The buff's type is the list's first generic argument, so a new entry matches
            // whatever element type the field declares.
            object buff = System.Activator.CreateInstance(buffs.GetType().GetGenericArguments()[0]);
            // The buff lasts 2.5 s and its value is the given percent. With ChooseMax on both, a
            // repeated buff presumably keeps the larger value and duration rather than adding
            // them.
            B.Set(buff, "name", "Enhancer", "isPositive", true, "buffKey", "DamageIncrementCommon", "value", percent, "duration", 2.5f,
                "valueStackLogic", BuffStackLogic.ChooseMax, "durationStackLogic", BuffStackLogic.ChooseMax);
            buffs.Add(buff);
            return skill;
        }

        /// <summary>A bullet; the ultimate towers' bullets carry their part of the skill, called on the hit (or, burning in an
        /// area, on the area damage); the glue and toxic towers' bullets leave glue on the enemy hit or a toxic cloud where it is.</summary>
        static GameObject Bullet(int id, int level)
        {
            // The sprite depends only on the id ("bullet_" + id), so every level of a tower shares
            // one bullet look.
            GameObject bullet = Art("Bullet_" + id + "_" + level, null, "bullet_" + id, 20);
            BulletModel model = bullet.AddComponent<BulletModel>();
            // The tests below use disjoint id and level pairs, so each bullet gets at most one
            // onHit, and none of the Set calls overwrites another's.
            if (id == 4 && level == 4)
            {
                bullet.AddComponent<TowerSkillClearEnemyBuff>();
                B.Set(model, "onHit", Dispatcher(bullet.AddComponent<TowerSkillIncreaseSlowBullet>(), "Attack"));
            }
            // The same id 5 level 3 and id 14 level 4 test as in Ultimate, with the burning key.
            if ((id == 5 && level == 3) || (id == 14 && level == 4))
                B.Set(model, "onHit", Dispatcher(B.Add<Tower5Ultimate0Bullet>(bullet, "buffKey", "Burning"), "Attack"));
            // Id 7 at level 4 gets its bullet component with the model reference but no onHit
            // event.
            if (id == 7 && level == 4) B.Add<Tower7Ultimate1Bullet>(bullet, "bulletModel", model);
            // The glue and toxic bullets arm onHit at every level, not only at the ultimate one.
            if (id == 10) B.Set(model, "onHit", Dispatcher(B.Add<TowerSkillCreateGlueBullet>(bullet, "bulletModel", model, "activationTime", 2f), "CreateGlue"));
            if (id == 11) B.Set(model, "onHit", Dispatcher(B.Add<TowerSkillCreateToxicSmokeBullet>(bullet, "activationTime", 3000, "toxicSmokeRange", 0.8f,
                "slowBuffKey", BuffConstants.SlowCommon), "CreateToxicSmoke"));
            return bullet;
        }

        /// <summary>
        /// The dispatcher holds a single persistent call: the named method on the target.
        /// </summary>
        static GALDETRO.Core.Architecture.OrderedEventDispatcher Dispatcher(Object target, string method)
        {
            GALDETRO.Core.Architecture.OrderedEventDispatcher dispatcher = new GALDETRO.Core.Architecture.OrderedEventDispatcher();
            dispatcher.AddPersistentCall(target, method);
            return dispatcher;
        }

        /// <summary>
        /// Each effect is registered at "Effects/" + key, and the key's text is used as both object
        /// name and sprite name.
        /// </summary>
        static void Effect<T>(EffectKey key) where T : EffectsController
        {
            Engine.RegisterAsset("Effects/" + key, () => B.Add<T>(Art(key.ToString(), null, key.ToString(), 40), "effectKey", key).gameObject);
        }

        /// <summary>
        /// This loads the object built by Sound for the same name, and returns its AudioSource.
        /// </summary>
        static AudioSource Sfx(string name) { return Resources.Load<AudioSource>(Towers + "Sfx_" + name); }

        static GameObject Sound(string name)
        {
            GameObject go = new GameObject(name);
            // Play on awake is off, so the sound plays only when a controller starts it.
            B.Add<AudioSource>(go, "m_Clip", new AudioClip(name, 0.5f), "m_PlayOnAwake", false);
            return go;
        }

        static GameObject Circle(string name, Transform parent)
        {
            // Every range circle uses the same sprite at 200, the largest value passed to Art.
            GameObject circle = Art(name, parent, "range_circle", 200);
            circle.AddComponent<RangeCircleController>();
            return circle;
        }

        static GameObject Art(string name, Transform parent, string sprite, float pixels)
        {
            GameObject go = B.Node(name, parent, true, typeof(SpriteRenderer));
            // The one pixels value is used for both components of the vector.
            go.GetComponent<SpriteRenderer>().sprite = new Sprite(sprite, new Vector2(pixels, pixels));
            return go;
        }

        static GameObject Confirm(GameObject button)
        {
            // The confirm mark is a hidden "OK?" label inside the button. Both the upgrade and
            // sell controllers get one.
            GameObject confirm = Label("Confirm", button.transform, "OK?").gameObject;
            confirm.SetActive(false);
            return confirm;
        }

        static GameObject Button(string name, Transform parent, string caption)
        {
            // The caption goes on a child named "Text", which is what the
            // GetComponentInChildren<Text> calls in Popup find.
            GameObject go = Ui(name, parent, typeof(Button), typeof(Image));
            Label("Text", go.transform, caption);
            return go;
        }

        static void Wire(GameObject button, Object target, string method)
        {
            // The call is stored by method name, so renaming the target's method breaks it
            // silently rather than at compile time.
            button.GetComponent<Button>().onClick.AddPersistentCall(target, method);
        }
    }
}
