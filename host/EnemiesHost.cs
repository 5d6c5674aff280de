// The host's part of the battle scene for enemy skills, bosses, minions, projectiles, diamonds and new-enemy cards (issue 13).
using System;
using System.Collections.Generic;
using System.Reflection;
using GALDETRO.Core.Architecture;
using GALDETRO.FenleFen.Ext;
using Gameplay;
using Parameter;
using UnityEngine;
using UnityEngine.UI;
using B = Host.Build;
using Object = UnityEngine.Object;
using static Host.Build;

namespace Host
{
    public static class EnemiesHost
    {
        const string Enemies = "Prefabs/Enemies/", Extended = " (skills)";
        const int EnemyCount = 22, FirstBoss = 15;

        /// <summary>Registers the prefabs and assets this part loads through Resources.</summary>
        public static void Register()
        {
            Engine.RegisterAsset(Enemies + "Boss1DamageObject", () => DamageObject("Boss1DamageObject", "Silent"));
            Engine.RegisterAsset(Enemies + "ExhaustDamageObject", () => DamageObject("ExhaustDamageObject", "DamageDecrementCommon"));
            Engine.RegisterAsset(Enemies + "HealEffect", () =>
            {
                GameObject effect = Art("HealEffect", null, "heal");
                effect.AddComponent<GeneralPoolMember>();
                B.Add<Animator>(effect, "m_State", "heal", "m_Length", 1f, "m_EndEvent", "TryReturnToPool", "m_DeactivateAtEnd", true);
                effect.SetActive(false);
                return effect;
            });
            Engine.RegisterAsset(Enemies + "Boss4Minion", () => Minion<Boss4MinionController>("Boss4Minion", "enemyID", 18,
                "damageObjectPrototype", Resources.Load<Boss1DamageObject>(Enemies + "ExhaustDamageObject")));
            Engine.RegisterAsset(Enemies + "Boss6Minion", () => Minion<Boss6MinionController>("Boss6Minion"));
            // A dropped diamond is collected by a tap.
            Engine.RegisterAsset("Prefabs/Gameplay/DroppedDiamond" + Extended, () =>
            {
                GameObject diamond = Resources.Load<GameObject>("Prefabs/Gameplay/DroppedDiamond");
                diamond.AddComponent<UIButton>().onClick.Add(new EventDelegate(diamond.GetComponent<DroppedDiamondController>(), "OnClickDiamond"));
                return diamond;
            });
            for (int id = 0; id < EnemyCount; id++)
            {
                int enemy = id;
                Engine.RegisterAsset(Enemies + "Enemy_" + enemy + Extended, () =>
                {
                    GameObject prefab = Resources.Load<GameObject>(Enemies + "Enemy_" + enemy);
                    Skills(prefab, enemy);
                    return prefab;
                });
            }
        }

        /// <summary>Adds this part's objects to the battle scene (runs after GameplayScene.Build's own objects, before any Awake).</summary>
        public static void Build()
        {
            for (int id = 0; id < EnemyCount; id++) Resources.Load<GameObject>(Enemies + "Enemy_" + id + Extended);
            Resources.Load<GameObject>("Prefabs/Gameplay/DroppedDiamond" + Extended);
            B.Node("GeneralObjectPool", GameObject.Find("Pools").transform).AddComponent<GeneralObjectPool>();
            Sounds(GameObject.Find("EnemySoundManager").GetComponent<EnemySoundManager>());
            Cards(GameObject.Find("Canvas").transform);
        }

        /// <summary>What each enemy prefab carries beyond the common parts: the first-time check, and its skill with the
        /// skill table's numbers (the same at every level) or, for a boss, its inspector values.</summary>
        static void Skills(GameObject enemy, int id)
        {
            enemy.AddComponent<EnemyFirstTimeAppear>();
            EnemyHealthController health = enemy.GetComponent<EnemyHealthController>();
            switch (id)
            {
                case 8:
                    EnemySkillData heal = Skill(EnemySkilId.Heal);
                    Levels(B.Add<LogicEnemySkillHeal>(enemy, "neighborEnemies", enemy.AddComponent<NeighborEnemies>(),
                            "healEffectSelfPrototype", Resources.Load<GeneralPoolMember>(Enemies + "HealEffect"),
                            "healEffectToNeighborPrototype", Resources.Load<GeneralPoolMember>(Enemies + "HealEffect")),
                        "healthRestore", (float)heal.effectData1, "rangeInPixels", (float)heal.aoeSize, "numberOfEnemies", heal.targetNumber,
                        "criticalHealthPercentage", (float)heal.activationHp, "coolDownTimeMillisecond", (float)heal.cooldDownTime);
                    break;
                case 9:
                    EnemySkillData dodge = Skill(EnemySkilId.Dodge);
                    LogicEnemySkillDodge dodging = Levels(B.Add<LogicEnemySkillDodge>(enemy, "buffEffect", Art("DodgeEffect", enemy.transform, "dodge")),
                        "coolDownTimeSecond", dodge.cooldDownTime / 1000f, "activationTimeSecond", dodge.duration / 1000f,
                        "activationChangePercentage", (float)dodge.effectData1);
                    On(health, "onFirstHealthChangeEvent", dodging, "ActiveDodge");
                    break;
                case 10:
                    EnemySkillData haste = Skill(EnemySkilId.Haste);
                    Levels(enemy.AddComponent<LogicEnemySkillHaste>(), "effectDurationMillisecond", haste.duration,
                        "criticalHealthPercentage", haste.activationHp, "coolDownTimeMillisecond", haste.cooldDownTime);
                    break;
                case 12:
                    EnemySkillData shield = Skill(EnemySkilId.PerfectDefense);
                    LogicEnemyPerfectDefense defence = Levels(B.Add<LogicEnemyPerfectDefense>(enemy, "buffEffect", Art("ShieldEffect", enemy.transform, "shield")),
                        "hPrequire", (float)shield.activationHp, "armor", (float)shield.effectData1,
                        "coolDownTimeSecond", shield.cooldDownTime / 1000f, "activationTimeSecond", shield.duration / 1000f);
                    On(health, "onHealthChangeEvent", defence, "CheckSkillCondition");
                    break;
                case 13:
                    // The carrier's walk loops on the skill's cooldown; its animation event releases the minions.
                    EnemySkillData others = Skill(EnemySkilId.CreateOthers);
                    Levels(B.Add<LogicEnemySkillCreateOthers>(enemy, "randomPosition", 0.5f),
                        "minionAmount", others.targetNumber, "minionId", others.effectData1);
                    B.Add<Animator>(enemy, "m_State", "walk", "m_Length", others.cooldDownTime / 1000f, "m_EndEvent", "CreateMinion", "m_Loop", true);
                    break;
                case 14:
                    EnemySkillData exhaust = Skill(EnemySkilId.Exhaust);
                    LogicEnemySkillExhaust exhausting = Levels(B.Add<LogicEnemySkillExhaust>(enemy, "attackAnimationDuration", exhaust.activationTime / 1000f,
                            "damageObjectPrototype", Resources.Load<Boss1DamageObject>(Enemies + "ExhaustDamageObject")),
                        "healthRequire", (float)exhaust.activationHp, "reduceDamagePercentage", (float)exhaust.effectData1,
                        "skillRange", exhaust.aoeSize / 100f, "effectDuration", exhaust.duration / 1000, "coolDownTimeSecond", exhaust.cooldDownTime / 1000);
                    On(health, "onHealthChangeEvent", exhausting, "CheckSkillCondition");
                    break;
                case 15:
                    Levels(B.Add<LogicBoss1>(enemy, "damageObjectPrototype", Resources.Load<Boss1DamageObject>(Enemies + "Boss1DamageObject")),
                        "coolDownTimeSecond", 10f, "maxTowers", 2, "effectTimeSecond", 5f, "rangeInPixel", 300f);
                    break;
                case 16:
                    Levels(B.Add<LogicBoss2>(enemy, "randomTimeDelayMin", 0.3f, "randomTimeDelayMax", 0.6f, "attackAnimationDurationRatio", 0.5f, "randomPosition", 0.5f),
                        "coolDownTimeSecond", 12f, "minionAmount", 3, "minionId", 2);
                    break;
                case 17:
                    enemy.AddComponent<Animator>();
                    Levels(B.Add<LogicBoss3>(enemy, "attackAnimationDurationRatio", 0.5f),
                        "receiveDamageReducePercentage", 50, "effectTimeSecond", 4f, "coolDownTimeSecond", 12f);
                    break;
                case 18:
                    Levels(B.Add<LogicBoss4>(enemy, "boss4MinionController", Resources.Load<Boss4MinionController>(Enemies + "Boss4Minion"),
                            "randomTimeDelayMin", 0.2f, "randomTimeDelayMax", 0.5f, "attackAnimationDurationRatio", 0.5f),
                        "coolDownTimeSecond", 12f, "minionAmount", 2, "skillRange", 3f, "reduceDamagePercentage", 30f, "skillDurationTimeSecond", 5f);
                    break;
                case 19:
                    LogicBoss5 boss5 = Levels(enemy.AddComponent<LogicBoss5>(), "coolDownDuration", 8f, "activeDuration", 4f, "buffSpeedInPixel", 50f);
                    EnemySkillActivation activation = B.Add<EnemySkillActivation>(enemy, "skill", boss5);
                    On(activation, "onSkillStart", boss5, "TryAddBuffBoss5");
                    On(activation, "onSkillFinish", boss5, "TryRemoveBuffBoss5");
                    break;
                case 20:
                    GameObject firePos = B.Node("FirePos", enemy.transform);
                    firePos.transform.localPosition = new Vector3(0, 0.3f, 0);
                    Levels(B.Add<LogicBoss6>(enemy, "firePos", firePos.transform, "boss6MinionController", Resources.Load<Boss6MinionController>(Enemies + "Boss6Minion"),
                            "randomTimeDelayMin", 0.2f, "randomTimeDelayMax", 0.5f),
                        "coolDownTimeSecond", 15f, "maxTowers", 1, "range", 3f);
                    break;
                case 21:
                    Levels(B.Add<LogicBoss7>(enemy, "buffEffect", Art("ArmorEffect", enemy.transform, "armor_effect"), "timeIgnoreSlowSecond", 4f),
                        "armor", 500f, "coolDownTimeSecond", 10f, "activationTimeSecond", 4f);
                    break;
            }
        }

        static EnemySkillData Skill(EnemySkilId id) { return EnemySkillParameter.Instance.GetValue(id); }

        /// <summary>Sets a skill's three level parameter sets (its private struct "Parameters") to the same values.</summary>
        static T Levels<T>(T skill, params object[] fieldsAndValues) where T : Component
        {
            object parameters = Activator.CreateInstance(typeof(T).GetNestedType("Parameters", BindingFlags.NonPublic | BindingFlags.Public));
            B.Set(parameters, fieldsAndValues);
            B.Set(skill, "parameters1", parameters, "parameters2", parameters, "parameters3", parameters);
            return skill;
        }

        /// <summary>Wires a serialized event of a component to a method, as the inspector would.</summary>
        static void On(Component source, string eventField, Object target, string method)
        {
            FieldInfo field = source.GetType().GetField(eventField, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            OrderedEventDispatcher dispatcher = (OrderedEventDispatcher)field.GetValue(source);
            if (dispatcher == null) field.SetValue(source, dispatcher = new OrderedEventDispatcher());
            dispatcher.AddPersistentCall(target, method);
        }

        /// <summary>The mark shown over a tower while a boss's debuff lasts; it goes when the buff goes.</summary>
        static GameObject DamageObject(string name, string buffKey)
        {
            GameObject mark = Art(name, null, name.ToLower());
            B.Add<Boss1DamageObject>(mark, "spriteRenderer", mark.GetComponent<SpriteRenderer>(), "disappearWhenBuffGetRemoved", true, "buffKey", buffKey);
            mark.SetActive(false);
            return mark;
        }

        /// <summary>A boss's projectile: it wanders to its tower, then its controller acts on arrival.</summary>
        static GameObject Minion<T>(string name, params object[] fieldsAndValues) where T : GeneralPoolMember
        {
            GameObject minion = Art(name, null, name.ToLower());
            T controller = B.Add<T>(minion, fieldsAndValues);
            On(B.Add<WildMover>(minion, "speed", 4f), "onFinish", controller, "OnFinishEvent");
            minion.SetActive(false);
            return minion;
        }

        /// <summary>The enemies' sounds: a death sound each, the bosses' spawn and dying voices, and the skills' sounds.</summary>
        static void Sounds(EnemySoundManager manager)
        {
            Transform t = manager.transform;
            for (int id = 0; id < EnemyCount; id++)
            {
                manager.enemyDead[id] = Sound("Dead" + id, t, "sfx_enemy_dead");
                if (id >= 8 && id != 11) manager.enemySkill[id] = Sound("Skill" + id, t, "sfx_enemy_skill_" + id);
                if (id < FirstBoss) continue;
                manager.bossSpawn[id] = Sound("BossSpawn" + id, t, "sfx_boss_spawn_" + id);
                manager.bossDeathVoice[id] = Sound("BossDeath" + id, t, "sfx_boss_death_" + id);
            }
        }

        static RandomAudioSource Sound(string name, Transform parent, string clip)
        {
            GameObject go = B.Node(name, parent);
            AudioSource source = B.Add<AudioSource>(go, "m_PlayOnAwake", false);
            return B.Add<RandomAudioSource>(go, "audioSource", source, "clips", new[] { new AudioClip(clip + "_1", 1f), new AudioClip(clip + "_2", 1f) });
        }

        /// <summary>The new-enemy cards along the screen's side, one per enemy id (hidden until that enemy is first met),
        /// and the card popup with the enemy's name and description.</summary>
        static void Cards(Transform canvas)
        {
            GameObject root = Ui("NewEnemies", canvas);
            GameObject cards = Ui("Cards", root.transform);
            GameObject popup = Ui("NewEnemyPopup", root.transform);
            Transform p = popup.transform;
            Image avatar = Ui("Avatar", p, typeof(Image)).GetComponent<Image>();
            ((RectTransform)avatar.transform).sizeDelta = new Vector2(100, 100);
            NewEnemyInformationPopup controller = B.Add<NewEnemyInformationPopup>(popup, "popupBorder", Ui("Border", p).transform,
                "imagePanel", Ui("Panel", p, typeof(Image)).GetComponent<Image>(), "spriteBossPanel", new Sprite("panel_boss"),
                "spriteNormalEnemyPanel", new Sprite("panel_enemy"), "imageAvatar", avatar, "avatarFitter", avatar.gameObject.AddComponent<ContentRatioSizeFitter>(),
                "textName", Label("Name", p), "textDescription", Label("Description", p), "descriptionFormat", "{0}\nSkill: {1}",
                "onShow", Dispatcher(popup, "SetActive", true));
            Button close = Ui("Close", p, typeof(Button)).GetComponent<Button>();
            close.onClick.AddPersistentCall(controller, "RestoreSavedTimeScale");
            close.onClick.AddPersistentCall(popup, "SetActive", false);
            popup.SetActive(false);

            List<NewEnemyInformationButton> buttons = new List<NewEnemyInformationButton>();
            for (int id = 0; id < EnemyCount; id++)
            {
                GameObject card = Ui("Card" + id, cards.transform, typeof(Image), typeof(Button));
                card.GetComponent<Image>().sprite = new Sprite("card_enemy_" + id);
                NewEnemyInformationButton button = B.Add<NewEnemyInformationButton>(card, "enemyAvatar", new Sprite("avatar_enemy_" + id, new Vector2(120, 100)),
                    "popupStartPosition", card.transform);
                card.GetComponent<Button>().onClick.AddPersistentCall(button, "ShowPopup");
                card.GetComponent<Button>().onClick.AddPersistentCall(button, "HideCard");
                buttons.Add(button);
            }
            B.Add<NewEnemyInformationUIManager>(root, "newEnemyInformationPopup", controller, "cardsRoot", cards, "buttons", buttons);
        }

        static OrderedEventDispatcher Dispatcher(Object target, string method, object argument)
        {
            OrderedEventDispatcher dispatcher = new OrderedEventDispatcher();
            dispatcher.AddPersistentCall(target, method, argument);
            return dispatcher;
        }

        static Text Label(string name, Transform parent) { return Ui(name, parent).AddComponent<Text>(); }

        static GameObject Art(string name, Transform parent, string sprite)
        {
            GameObject go = B.Node(name, parent, true, typeof(SpriteRenderer));
            go.GetComponent<SpriteRenderer>().sprite = new Sprite(sprite, new Vector2(40, 40));
            return go;
        }
    }
}
