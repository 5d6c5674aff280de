// The host's part of the battle scene for the special weapons: the HUD weapon button and the four weapons (issue 14).
using System.Collections.Generic;
using Gameplay;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using B = Host.Build;

namespace Host
{
    public static class WeaponsHost
    {
        const string Prefabs = "Prefabs/Gameplay/Weapons/";

        /// <summary>Registers the prefabs and assets this part loads through Resources: the four weapons as they are dragged
        /// (hidden off the map), the neutralizing device's field, a laid mine and the explosions.</summary>
        public static void Register()
        {
            Engine.RegisterAsset(Prefabs + "AtomicBomb", () => Weapon<AtomicBoomController>("AtomicBomb"));
            Engine.RegisterAsset(Prefabs + "LandMine", () => Weapon<LandMineController>("LandMine"));
            Engine.RegisterAsset(Prefabs + "GravityField", () => Weapon<GravityFieldController>("GravityField"));
            Engine.RegisterAsset(Prefabs + "NeutralizingDevice", () =>
            {
                GameObject device = Weapon<NeutralizingDeviceController>("NeutralizingDevice");
                SkeletonDataAsset skeleton = ScriptableObject.CreateInstance<SkeletonDataAsset>();
                skeleton.GetSkeletonData(true).animations.AddRange(new[] { new Spine.Animation("Xoay", 0.5f), new Spine.Animation("nho", 0.5f) });
                B.Add<SkeletonAnimation>(device, "skeletonDataAsset", skeleton);
                B.Set(device.GetComponent<NeutralizingDeviceController>(), "gravityFieldEffectPrefab", Resources.Load<GameObject>(Prefabs + "NeutralizingField"));
                return device;
            });
            Engine.RegisterAsset(Prefabs + "NeutralizingField", () =>
            {
                GameObject field = Art("NeutralizingField", "neutralizing_field");
                B.Add<AudioSource>(field, "m_Clip", new AudioClip("neutralizing", 1f), "m_PlayOnAwake", false);
                field.AddComponent<NeutralizingDeviceAction>();
                return field;
            });
            Engine.RegisterAsset(Prefabs + "Mine", () => Art("Mine", "land_mine"));
            Engine.RegisterAsset(Prefabs + "AtomicExplosion", () => Art("AtomicExplosion", "atomic_explosion", typeof(PoolMemberSpecialWeaponEffectController)));
            Engine.RegisterAsset(Prefabs + "MineExplosion", () => Art("MineExplosion", "mine_explosion", typeof(ExplosionMineController), typeof(PoolMemberSpecialWeaponEffectController)));
        }

        /// <summary>Adds this part's objects to the battle scene: the weapons' prefabs on the pools, the explosions' pool,
        /// the weapon button's click and collider, and the quest and analytics counters of weapon uses.</summary>
        public static void Build()
        {
            B.Set(GameObject.Find("Pools/SpecialWeapons").GetComponent<SpecialWeaponsMananger>(),
                "atomicBoomPrefab", Resources.Load<AtomicBoomController>(Prefabs + "AtomicBomb"), "landMinePrefab", Resources.Load<LandMineController>(Prefabs + "LandMine"),
                "gravityFieldPrefab", Resources.Load<GravityFieldController>(Prefabs + "GravityField"),
                "neutralizingDevicePrefab", Resources.Load<NeutralizingDeviceController>(Prefabs + "NeutralizingDevice"));
            B.Set(GameObject.Find("Pools/Mines").GetComponent<SpawnMine>(), "minePrefab", Resources.Load<GameObject>(Prefabs + "Mine"));
            B.Add<SpawnSpecialWeaponEffectController>(B.Node("SpecialWeaponEffects", GameObject.Find("Pools").transform), "effectExplosionsFrefab",
                new List<PoolMemberSpecialWeaponEffectController> { Resources.Load<PoolMemberSpecialWeaponEffectController>(Prefabs + "AtomicExplosion"),
                    Resources.Load<PoolMemberSpecialWeaponEffectController>(Prefabs + "MineExplosion") });

            GameObject weapon = GameObject.Find("Canvas/Weapon");
            weapon.transform.localPosition = new Vector3(5.5f, -3f);
            weapon.AddComponent<Button>().onClick.AddPersistentCall(weapon.GetComponent<WeaponChooseController>(), "OnClick");
            B.Add<BoxCollider2D>(weapon, "m_Size", new Vector2(0.8f, 0.8f));
            B.Node("QuestUpdaterUseWeapon").AddComponent<QuestUpdaterUseWeapon>();
            B.Node("WeaponsAnalytics").AddComponent<WeaponsAnalytics>();
        }

        /// <summary>A weapon as it is dragged: hidden off the map until it is selected.</summary>
        static GameObject Weapon<T>(string name) where T : Component
        {
            GameObject weapon = Art(name, name.ToLowerInvariant(), typeof(T));
            weapon.transform.position = new Vector3(10f, 10f);
            weapon.SetActive(false);
            return weapon;
        }

        static GameObject Art(string name, string sprite, params System.Type[] components)
        {
            GameObject go = B.Node(name, null, true, typeof(SpriteRenderer));
            go.GetComponent<SpriteRenderer>().sprite = new Sprite(sprite);
            foreach (System.Type type in components) go.AddComponent(type);
            return go;
        }
    }
}
