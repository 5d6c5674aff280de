/*
 * Reads the enemy, tower, weapon, enemy-skill and tower-ultimate tables from CSV resources under
 * Parameters and pushes each row into its parameter singleton. Awake runs the readers in a fixed
 * order. Each reader calls CSVReader.Read, casts every cell to the expected type and hands the
 * filled object to the matching store's setter. The tower reader also gathers unlock flags from
 * the tower and weapon tables and passes them to ReadWriteData for the first save slot. Every
 * reader logs the failing path and rethrows, so one bad table stops every reader after it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Middle;
using System.IO;

namespace Data
{
    public class ReadDataUnit : MonoBehaviour
    {
        /// <summary>
        /// Runs the readers in sequence with no catch of its own, so an exception rethrown by an
        /// earlier reader skips every later one. For example, a broken tower table leaves weapons,
        /// skills and ultimates unread.
        /// </summary>
        void Awake()
        {
            ReadEnemyParameter();
            ReadTowerParameter();
            ReadWeaponParameter();
            ReadEnemySkillParameter();
            ReadTowerUltimateParameter();
        }

        /// <summary>
        /// Logs an error naming the table path plus the .csv extension. It does not throw, so each
        /// caller rethrows after calling it.
        /// </summary>
        static void ShowError(string filePath)
        {
            Debug.LogError("File " + filePath + ".csv không tồn tại hoặc dữ liệu trong file không đúng định dạng.");
        }

        /// <summary>
        /// Builds one Parameter.Enemy per table row and stores it through EnemyParameterManager.
        /// The gold bonus and the health offset are fixed once before the loop and added to every
        /// row.
        /// </summary>
        void ReadEnemyParameter()
        {
            // Read once per call, cast to int and added to each enemy's reward, so a bonus change
            // after loading does not reach enemies already stored.
            int killGoldBounus = (int)Parameter.GlobalBuff.Instance.GetValue(Parameter.GlobalUpgradeItem.KillGoldBonus);

            string filePath = "Parameters/enemy_parameter";
            // With TestConfig.ImmortalEnemy set, this constant is added to every enemy's health.
            // Otherwise the offset is zero and health is the table value.
            int immortalValue = Singleton<TestConfig>.Instance.ImmortalEnemy ? 2146483647 : 0;


            try
            {
                // Each cell must already be a boxed value of the exact cast type. Unboxing
                // anything else throws InvalidCastException, and a missing column throws
                // KeyNotFoundException; both end in the catch below.
                List<Dictionary<string, object>> data = CSVReader.Read(filePath);

                for (var i = 0; i < data.Count; i++)
                {
                    Parameter.Enemy enemy = new Parameter.Enemy();

                    enemy.id = (int)data[i]["id"];
                    enemy.name = (string)data[i]["name"];
                    enemy.level = (int)data[i]["level"];
                    enemy.health = (int)data[i]["health"] + immortalValue;
                    // The table stores speed in hundredths, so a cell of 150 becomes 1.5.
                    enemy.speed = (int)data[i]["speed"] / 100f;
                    // For example, a value cell of 10 with a bonus of 5 stores a reward of 15.
                    enemy.value = (int)data[i]["value"] + killGoldBounus;
                    // Any positive cell sets the flag, and zero or a negative number clears it;
                    // the air flag below follows the same rule.
                    enemy.isBoss = (int)data[i]["boss"] > 0 ? true : false;
                    enemy.isAir = (int)data[i]["air"] > 0 ? true : false;
                    // Column keys such as desctiption must match the table header exactly, because
                    // a header spelled any other way throws KeyNotFoundException.
                    enemy.decription = (string)data[i]["desctiption"];
                    enemy.skillDescription = (string)data[i]["skill_description"];
                    enemy.sizePercent = (int)data[i]["size"];
                    enemy.healthPercent = (int)data[i]["health_percent"];
                    enemy.speedPercent = (int)data[i]["speed_percent"];
                    enemy.dropDiamondPercent = (int)data[i]["drop_diamond_percent"];
                    enemy.dropDiamondAmountMin = (int)data[i]["drop_diamond_amount_min"];
                    enemy.dropDiamondAmountMax = (int)data[i]["drop_diamond_amount_max"];

                    // Each row goes to the store as soon as it is built, so rows read before a
                    // failing row remain stored after the exception.
                    Parameter.EnemyParameterManager.Instance.SetEnemyParameter(enemy);
                }
            }
            catch (Exception ex)
            {
                // Logs the path, then rethrows the original exception so that Awake stops as well.
                ShowError(filePath);
                throw;
            }
        }

        /// <summary>
        /// Builds a Parameter.Tower for every row of the tower table. It collects an unlock flag
        /// for each level-0 row and one for each weapon row. Once both tables are read, it passes
        /// the two lists to ReadWriteData.FirstWriteSlotData with the slot count. Because it is
        /// public and static, it can run without a ReadDataUnit instance.
        /// </summary>
        public static void ReadTowerParameter()
        {
            string filePath = "Parameters/tower_parameter";

            string filePathWeapon = "Parameters/weapon_parameter";
            try
            {
                // Filled in table order with one entry per level-0 tower row, so the list index
                // follows the order of base towers in the table, not their ids.
                List<bool> isUnLockedCache = new List<bool>();
                // Holds one entry per weapon table row, in table order.
                List<bool> isUnLockedCacheWeapon = new List<bool>();

                List<Dictionary<string, object>> data = CSVReader.Read(filePath);

                for (var i = 0; i < data.Count; i++)
                {
                    Parameter.Tower tower = new Parameter.Tower();

                    tower.id = (int)data[i]["id"];
                    tower.name = (string)data[i]["name"];
                    tower.level = (int)data[i]["level"];
                    tower.price = (int)data[i]["price"];
                    tower.reload = (int)data[i]["reload"];
                    tower.reloadHellFire = (int)data[i]["reload_hell"];
                    tower.attackRangeMin = (int)data[i]["atk_range_min"];
                    tower.attackRangeMax = (int)data[i]["atk_range_max"];
                    tower.angularVelocity = (int)data[i]["ang_vel"];
                    tower.damageRound = (int)data[i]["damage_round"];
                    tower.damageAir = (int)data[i]["damage_air"];
                    tower.damageHellFireRound = (int)data[i]["damage_hell"];
                    tower.damageHellFireAir = (int)data[i]["damage_hell_air"];
                    tower.criticalStrikeChance = (int)data[i]["critical_strike_chance"];
                    tower.damageBonusPercent = (int)data[i]["damage_bonus_pecent"];
                    tower.damageBonusPercentHellfire = (int)data[i]["damage_bonus_pecent_hell"];
                    tower.slowPercent = (int)data[i]["slow_percent"];
                    tower.slowTime = (int)data[i]["slow_time"];
                    tower.isAirAttack = (int)data[i]["air_attack"] > 0 ? true : false;
                    tower.isRoundAttack = (int)data[i]["round_attack"] > 0 ? true : false;
                    tower.awarenessRange = (int)data[i]["awa_range"];
                    tower.bulletSpeed = (int)data[i]["bull_speed"];
                    tower.bulletAoe = (int)data[i]["bull_aoe"];
                    tower.size = (int)data[i]["size"];
                    tower.timeBuild = (int)data[i]["time_build"];
                    tower.value = (int)data[i]["value"];
                    tower.hellFireCoolDown = (int)data[i]["hell_cooldown"];
                    tower.hellFireTime = (int)data[i]["hell_activation_time"];
                    tower.maxInteraction = (int)data[i]["max_interaction"];
                    tower.damagePercent = (int)data[i]["damage_percent"];
                    tower.rangePercent = (int)data[i]["range_percent"];
                    tower.reloadPercent = (int)data[i]["reload_percent"];
                    tower.moneyToUnlock = (int)data[i]["money_to_unlock"];
                    // A $ in the text marks a line break, so "Fast$Cheap" becomes two lines.
                    tower.shortDescription = ((string)data[i]["short_description"]).Replace("$", "\n");
                    tower.description = ((string)data[i]["description"]).Replace("$", "\n");
                    tower.descriptionUpgrade = ((string)data[i]["description_ugrade"]).Replace("$", "\n");

                    // Every level row is stored, not just level 0; only the unlock flag below is
                    // limited to level-0 rows.
                    Parameter.TowerParameter.Instance.SetTowerParameter(tower);

                    // Read for every row, so a missing unlock column fails even on upgrade rows
                    // whose flag is then discarded.
                    int unlockCell = (int)data[i]["unlock"];
                    if (tower.level == 0)
                    {
                        bool isUnlocked = false;
                        if (unlockCell > 0)
                        {
                            isUnlocked = true;
                        }
                        isUnLockedCache.Add(isUnlocked);
                    }
                }

                // === Unlock weapon ===
                try
                {
                    // The weapon table is read here only for its unlock column;
                    // ReadWeaponParameter reads it again for the full weapon data.
                    List<Dictionary<string, object>> dataWeapon = CSVReader.Read(filePathWeapon);
                    for (var i = 0; i < dataWeapon.Count; i++)
                    {
                        int unlockCell = (int)dataWeapon[i]["unlock"];
                        // Any positive unlock cell counts as unlocked.
                        isUnLockedCacheWeapon.Add(unlockCell > 0);
                    }
                }
                catch (Exception ex)
                {
                    // Logs the weapon path and rethrows. The outer catch then also logs the tower
                    // path, so a weapon table failure produces two error lines.
                    ShowError(filePathWeapon);
                    throw;
                }


                // === Write data ===
                ReadWriteData.Instance.FirstWriteSlotData(isUnLockedCache, isUnLockedCacheWeapon, Config.Instance.SlotCount);
            }
            catch (Exception ex)
            {
                // Also reached by the rethrow above and by exceptions from FirstWriteSlotData, so
                // the tower path is logged even when the tower table itself read fine.
                ShowError(filePath);
                throw;
            }
        }

        /// <summary>
        /// Builds one Parameter.Weapon per row and stores it through WeaponParameter. The table is
        /// the same one whose unlock column ReadTowerParameter has already read by the time Awake
        /// calls this.
        /// </summary>
        void ReadWeaponParameter()
        {
            string filePath = "Parameters/weapon_parameter";
            try
            {
                List<Dictionary<string, object>> data = CSVReader.Read(filePath);

                for (var i = 0; i < data.Count; i++)
                {
                    Parameter.Weapon weapon = new Parameter.Weapon();

                    weapon.id = (int)data[i]["id"];
                    weapon.name = (string)data[i]["name"];
                    weapon.aoe = (int)data[i]["aoe"];
                    weapon.damage = (int)data[i]["damage"];
                    weapon.cooldownTime = (int)data[i]["time_cooldown"];
                    weapon.activationTime = (int)data[i]["activation_time"];
                    weapon.decription = (string)data[i]["desctiption"];
                    weapon.delayTime = (int)data[i]["delay_time"];
                    weapon.slowPercent = (int)data[i]["slow_percent"];
                    weapon.moneyToUnlock = (int)data[i]["money_to_unlock"];
                    // Any positive air_attack cell marks the weapon as able to hit air enemies.
                    weapon.isAttackAir = (int)data[i]["air_attack"] > 0 ? true : false;
                    weapon.cooldownIncreaseTime = (int)data[i]["cooldown_increase_time"];

                    Parameter.WeaponParameter.Instance.SetWeaponParameter(weapon);
                }
            }
            catch (Exception ex)
            {
                ShowError(filePath);
                throw;
            }
        }

        /// <summary>
        /// Maps each row's id text to an EnemySkilId and stores that row's skill data under the
        /// key. Ids that parse but match no enum member are logged and skipped.
        /// </summary>
        void ReadEnemySkillParameter()
        {
            string filePath = "Parameters/enemies_skills";
            try
            {
                List<Dictionary<string, object>> data = CSVReader.Read(filePath);

                for (int i = 0, count = data.Count; i < count; i++)
                {
                    string id = (string)data[i]["id"];

                    // Enum.Parse accepts a member name or a number. An unknown name throws and
                    // ends in the catch, while a number such as 42 parses even if no member has
                    // that value.
                    EnemySkilId skillId = (EnemySkilId)Enum.Parse(typeof(EnemySkilId), id);

                    // Catches the numeric case above: a parsed value with no matching member goes
                    // to the else branch instead of the store.
                    if (Enum.IsDefined(typeof(EnemySkilId), skillId))
                    {
                        Parameter.EnemySkillData data_ = new Parameter.EnemySkillData();
                        data_.name = (string)data[i]["name"];
                        data_.description = (string)data[i]["description"];
                        data_.targetNumber = (int)data[i]["target_number"];
                        // The target_type and effect cells hold enum names or numbers; an unknown
                        // name throws here.
                        data_.targetType = (EnemyTargetType)Enum.Parse(typeof(EnemyTargetType), (string)data[i]["target_type"]);
                        data_.duration = (int)data[i]["duration"];
                        data_.activationHp = (int)data[i]["activation_HP"];
                        data_.activationTime = (int)data[i]["activation_time"];
                        data_.cooldDownTime = (int)data[i]["cooldown"];
                        data_.aoeSize = (int)data[i]["aoe_size"];
                        data_.effectType = (EnemySkilEffectType)Enum.Parse(typeof(EnemySkilEffectType), (string)data[i]["effect"]);
                        data_.effectData1 = (int)data[i]["effect_data_1"];
                        data_.effectData2 = (int)data[i]["effect_data_2"];

                        // Keyed by the parsed id, so rows sharing an id are each passed to
                        // SetValue in table order.
                        Parameter.EnemySkillParameter.Instance.SetValue(skillId, data_);
                    }
                    else
                    {
                        // Logged as information rather than as an error, and the loop goes on with
                        // the next row.
                        Debug.Log("Kỹ năng " + id + " chưa được định nghĩa trong EnemySkilId");
                    }
                }
            }
            catch (Exception)
            {
                // Logs the same message ShowError would produce, then rethrows.
                Debug.LogError("File " + filePath + ".csv không tồn tại hoặc dữ liệu trong file không đúng định dạng.");
                throw;
            }
        }

        /// <summary>
        /// Reads one CSV per tower and branch pair, named ultimate_{towerId}_{branch}. For each
        /// pair it builds that pair's own TowersUltimateParameter type and stores it under the
        /// pair. The blocks run one after another and each rethrows, so the first failing file
        /// stops every pair after it.
        /// </summary>
        void ReadTowerUltimateParameter()
        {
            int towerId = 1, branch = 0;

            string path = "Parameters/TowersUltimate/ultimate_";
            // For example, towerId 1 and branch 0 give "Parameters/TowersUltimate/ultimate_1_0".
            string filePath = path + towerId + "_" + branch;
            try
            {
                List<Dictionary<string, object>> data = CSVReader.Read(filePath);
                int i = 0;
                Parameter.TowersUltimateParameter_1_0 data_ = new Parameter.TowersUltimateParameter_1_0();

                // Stored under the same tower id and branch numbers that chose the file.
                Parameter.TowersUltimateParameter.Instance.SetTowersUltimateParameter(towerId, branch, data_);
            }
            catch (Exception)
            {
                Debug.LogError("File " + filePath + ".csv không tồn tại hoặc dữ liệu trong file không đúng định dạng.");
                throw;
            }
            // === (1, 1) ===
            towerId = 1;
            branch = 1;
            // towerId and branch are reassigned before each block, so filePath in the catch names
            // the file of the block that failed.
            filePath = path + towerId + "_" + branch;
            try
            {
                List<Dictionary<string, object>> data = CSVReader.Read(filePath);
                int i = 0;
                Parameter.TowersUltimateParameter_1_1 data_ = new Parameter.TowersUltimateParameter_1_1();
                // Only row 0 of an ultimate table is read, and an empty table throws
                // ArgumentOutOfRangeException at this first cell access.
                data_.cooldownTime = (int)data[i]["cooldown_time"];
                data_.activationTime = (int)data[i]["activation_time"];

                Parameter.TowersUltimateParameter.Instance.SetTowersUltimateParameter(towerId, branch, data_);
            }
            catch (Exception)
            {
                Debug.LogError("File " + filePath + ".csv không tồn tại hoặc dữ liệu trong file không đúng định dạng.");
                throw;
            }

            // === (2, 0) ===
            towerId = 2;
            branch = 0;
            filePath = path + towerId + "_" + branch;
            try
            {
                List<Dictionary<string, object>> data = CSVReader.Read(filePath);
                int i = 0;
                Parameter.TowersUltimateParameter_2_0 data_ = new Parameter.TowersUltimateParameter_2_0();

                Parameter.TowersUltimateParameter.Instance.SetTowersUltimateParameter(towerId, branch, data_);
            }
            catch (Exception)
            {
                Debug.LogError("File " + filePath + ".csv không tồn tại hoặc dữ liệu trong file không đúng định dạng.");
                throw;
            }
            // === (2, 1) ===
            towerId = 2;
            branch = 1;
            filePath = path + towerId + "_" + branch;
            try
            {
                List<Dictionary<string, object>> data = CSVReader.Read(filePath);
                int i = 0;
                Parameter.TowersUltimateParameter_2_1 data_ = new Parameter.TowersUltimateParameter_2_1();

                Parameter.TowersUltimateParameter.Instance.SetTowersUltimateParameter(towerId, branch, data_);
            }
            catch (Exception)
            {
                Debug.LogError("File " + filePath + ".csv không tồn tại hoặc dữ liệu trong file không đúng định dạng.");
                throw;
            }

            // === (3, 0) ===
            towerId = 3;
            branch = 0;
            filePath = path + towerId + "_" + branch;
            try
            {
                List<Dictionary<string, object>> data = CSVReader.Read(filePath);
                int i = 0;
                Parameter.TowersUltimateParameter_3_0 data_ = new Parameter.TowersUltimateParameter_3_0();

                Parameter.TowersUltimateParameter.Instance.SetTowersUltimateParameter(towerId, branch, data_);
            }
            catch (Exception)
            {
                Debug.LogError("File " + filePath + ".csv không tồn tại hoặc dữ liệu trong file không đúng định dạng.");
                throw;
            }
            // === (3, 1) ===
            towerId = 3;
            branch = 1;
            filePath = path + towerId + "_" + branch;
            try
            {
                List<Dictionary<string, object>> data = CSVReader.Read(filePath);
                int i = 0;
                Parameter.TowersUltimateParameter_3_1 data_ = new Parameter.TowersUltimateParameter_3_1();

                Parameter.TowersUltimateParameter.Instance.SetTowersUltimateParameter(towerId, branch, data_);
            }
            catch (Exception)
            {
                Debug.LogError("File " + filePath + ".csv không tồn tại hoặc dữ liệu trong file không đúng định dạng.");
                throw;
            }
            // === (4, 0) ===
            towerId = 4;
            branch = 0;
            filePath = path + towerId + "_" + branch;
            try
            {
                List<Dictionary<string, object>> data = CSVReader.Read(filePath);
                int i = 0;
                Parameter.TowersUltimateParameter_4_0 data_ = new Parameter.TowersUltimateParameter_4_0();

                Parameter.TowersUltimateParameter.Instance.SetTowersUltimateParameter(towerId, branch, data_);
            }
            catch (Exception)
            {
                Debug.LogError("File " + filePath + ".csv không tồn tại hoặc dữ liệu trong file không đúng định dạng.");
                throw;
            }
            // === (4, 1) ===
            towerId = 4;
            branch = 1;
            filePath = path + towerId + "_" + branch;
            try
            {
                List<Dictionary<string, object>> data = CSVReader.Read(filePath);
                int i = 0;
                Parameter.TowersUltimateParameter_4_1 data_ = new Parameter.TowersUltimateParameter_4_1();
                data_.slowChancePercentage = (int)data[i]["slow_chance_percentage"];
                data_.slowSpeedPercentage = (int)data[i]["slow_speed_percentage"];
                data_.slowActivationTime = (int)data[i]["slow_activation_time"];
                // Only an exact 1 sets this flag, so 2 or any other number clears it, unlike the
                // positive-number rule for the other flags in this file.
                data_.isClearBuff = (int)data[i]["is_clear_buff"] == 1 ? true : false;

                Parameter.TowersUltimateParameter.Instance.SetTowersUltimateParameter(towerId, branch, data_);
            }
            catch (Exception)
            {
                Debug.LogError("File " + filePath + ".csv không tồn tại hoặc dữ liệu trong file không đúng định dạng.");
                throw;
            }

            // === (5, 0) ===
            towerId = 5;
            branch = 0;
            filePath = path + towerId + "_" + branch;
            try
            {
                List<Dictionary<string, object>> data = CSVReader.Read(filePath);
                int i = 0;
                Parameter.TowersUltimateParameter_5_0 data_ = new Parameter.TowersUltimateParameter_5_0();
                // The burning ultimates of pairs (5, 0), (7, 1) and (14, 1) each read the same two
                // columns into their own type.
                data_.burningDamg = (int)data[i]["burning_damg"];
                data_.burningTime = (int)data[i]["burning_time"];

                Parameter.TowersUltimateParameter.Instance.SetTowersUltimateParameter(towerId, branch, data_);
            }
            catch (Exception)
            {
                Debug.LogError("File " + filePath + ".csv không tồn tại hoặc dữ liệu trong file không đúng định dạng.");
                throw;
            }
            // === (7, 1) ===
            towerId = 7;
            branch = 1;
            filePath = path + towerId + "_" + branch;
            try
            {
                List<Dictionary<string, object>> data = CSVReader.Read(filePath);
                int i = 0;
                Parameter.TowersUltimateParameter_7_1 data_ = new Parameter.TowersUltimateParameter_7_1();
                data_.burningDamg = (int)data[i]["burning_damg"];
                data_.burningTime = (int)data[i]["burning_time"];

                Parameter.TowersUltimateParameter.Instance.SetTowersUltimateParameter(towerId, branch, data_);
            }
            catch (Exception)
            {
                Debug.LogError("File " + filePath + ".csv không tồn tại hoặc dữ liệu trong file không đúng định dạng.");
                throw;
            }

            // === (14, 1) ===
            towerId = 14;
            branch = 1;
            filePath = path + towerId + "_" + branch;
            try
            {
                List<Dictionary<string, object>> data = CSVReader.Read(filePath);
                int i = 0;
                Parameter.TowersUltimateParameter_14_1 data_ = new Parameter.TowersUltimateParameter_14_1();
                data_.burningDamg = (int)data[i]["burning_damg"];
                data_.burningTime = (int)data[i]["burning_time"];

                Parameter.TowersUltimateParameter.Instance.SetTowersUltimateParameter(towerId, branch, data_);
            }
            catch (Exception)
            {
                Debug.LogError("File " + filePath + ".csv không tồn tại hoặc dữ liệu trong file không đúng định dạng.");
                throw;
            }
        }
    }
}
