/*
 * Stores settings, purchase flags, counters and per-slot save data in PlayerPrefs, each slot as a
 * JSON string under the slot prefix plus its index. ReadSlotData loads one slot and pads its map,
 * tower and weapon lists up to the counts the parameter tables now report. It writes the padded
 * slot back, hands it to MiddleDelivery and caches it together with its index. The parameterless
 * WriteSlotData and WriteMapStatus write that cached slot, so a slot must be read first, while the
 * tower, weapon and buy-money writers rewrite every existing slot from storage and leave the cache
 * alone. Simple flags are stored as ints, 1 for true and 0 for false.
 */
using System.Collections.Generic;
using UnityEngine;
using Parameter;
using LitJson;
using Middle;

namespace Data
{
    public class ReadWriteData
    {
        /// <summary>
        /// Index of the slot last read or reset; the parameterless WriteSlotData writes under it.
        /// </summary>
        private int slotId;

        private static ReadWriteData instance;

        private string KEY_SLOT_PREFIX = "slot_";
        private string KEY_SOUND = "sound";
        private string KEY_MUSIC = "music";
        private string KEY_VIBRATE = "vibrate";
        private string KEY_BLOCK_AD = "blockAd";
        private string KEY_BUY_ALL = "buy_all";
        private string KEY_RESTORE = "restore";
        private string KEY_UPDATE_1 = "update1";

        private string KEY_GAMES_COUNT = "GamesCount";
        private string KEY_RATE = "rate";
        private string KEY_NEXT_RATE_POPUP_GAMES_COUNT = "next_rate_popup_games_count";

        private string KEY_KILL_ENEMY_COUNT = "kill_enemy_count";

      
        /// <summary>
        /// The cached slot, replaced by each ReadSlotData and ResetSlotData; until one of them runs
        /// it is a fresh Slot.
        /// </summary>
        Slot slot = new Slot();

        public ReadWriteData()
        {

        }

        /// <summary>
        /// Lazily creates the single shared instance on first access.
        /// </summary>
        public static ReadWriteData Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ReadWriteData();
                }
                return instance;
            }
        }

        private void WriteSlotData()
        {
            WriteSlotData(slot, slotId);
        }

        /// <summary>
        /// Serialises the whole slot with LitJson and overwrites the key for the given index;
        /// PlayerPrefs.Save is not called here.
        /// </summary>
        private void WriteSlotData(Slot slot, int slotId)
        {           
            PlayerPrefs.SetString(KEY_SLOT_PREFIX + slotId, JsonMapper.ToJson(slot));

           
        }

        /// <summary>
        /// Any stored value above zero reads as true; with nothing stored, sound defaults to on.
        /// Music and vibration below follow the same pattern.
        /// </summary>
        public bool ReadSound()
        {
            if (PlayerPrefs.HasKey(KEY_SOUND))
            {
                int result = PlayerPrefs.GetInt(KEY_SOUND);
                return (result > 0) ? true : false;
            }
            // default
            return true;
        }

        public bool ReadMusic()
        {
            if (PlayerPrefs.HasKey(KEY_MUSIC))
            {
                int result = PlayerPrefs.GetInt(KEY_MUSIC);
                return (result > 0) ? true : false;
            }
            // default
            return true;
        }

        public bool ReadVibrate()
        {
            if (PlayerPrefs.HasKey(KEY_VIBRATE))
            {
                int result = PlayerPrefs.GetInt(KEY_VIBRATE);
                return (result > 0) ? true : false;
            }
            // default
            return true;
        }

        /// <summary>
        /// Purchase, update, restore and rate flags default to false when they have never been
        /// written.
        /// </summary>
        public bool ReadBlockAd()
        {
            if (PlayerPrefs.HasKey(KEY_BLOCK_AD))
            {
                int result = PlayerPrefs.GetInt(KEY_BLOCK_AD);
                return (result > 0) ? true : false;
            }
            // default
            return false;
        }

        public bool ReadBuyAll()
        {
            if (PlayerPrefs.HasKey(KEY_BUY_ALL))
            {
                int result = PlayerPrefs.GetInt(KEY_BUY_ALL);
                return (result > 0) ? true : false;
            }
            // default
            return false;
        }

        public bool ReadUpdate1()
        {
            if (PlayerPrefs.HasKey(KEY_UPDATE_1))
            {
                int result = PlayerPrefs.GetInt(KEY_UPDATE_1);
                return (result > 0) ? true : false;
            }
            // default
            return false;
        }

        public bool ReadRestore()
        {
            if (PlayerPrefs.HasKey(KEY_RESTORE))
            {
                int result = PlayerPrefs.GetInt(KEY_RESTORE);
                return (result > 0) ? true : false;
            }
            // default
            return false;
        }

        public bool ReadRate()
        {
            if (PlayerPrefs.HasKey(KEY_RATE))
            {
                int result = PlayerPrefs.GetInt(KEY_RATE);
                return (result > 0) ? true : false;
            }
            // default
            return false;
        }

        public int ReadGamesCount()
        {
            return PlayerPrefs.GetInt(KEY_GAMES_COUNT, 0);
        }

        public int ReadNextRatePopupGamesCount()
        {
            // Defaults to 3 when no value has been stored.
            return PlayerPrefs.GetInt(KEY_NEXT_RATE_POPUP_GAMES_COUNT, 3);
        }

        /// <summary>
        /// Returns null and logs an error when the slot was never written. The index is cached
        /// before the key check, so it changes even on that failure; on success the loaded slot is
        /// cached too.
        /// </summary>
        public Slot ReadSlotData(int slotId)
        {
            this.slotId = slotId;
            string key = KEY_SLOT_PREFIX + slotId;
            if (PlayerPrefs.HasKey(key))
            {
                string rawData = PlayerPrefs.GetString(key);
                slot = JsonMapper.ToObject<Slot>(rawData);

                slot.Id = slotId;

                // Pads saves made when fewer maps existed, and each new map starts locked. For
                // example, 100 stored entries against 105 maps appends 5 Lock values, then the
                // slot is written back.
                if (slot.mapStatus.Count < WorldMapParameter.Instance.GetMapCount())
                {
                    for (int i = slot.mapStatus.Count; i < WorldMapParameter.Instance.GetMapCount(); i++)
                    {
                        slot.mapStatus.Add(MapStatus.Lock);
                    }
                    WriteSlotData(slot, slot.Id);
                }                

                if (slot.towerLockStatus.Count < TowerParameter.Instance.GetNumberOfTower())
                {
                    for (int i = slot.towerLockStatus.Count; i < TowerParameter.Instance.GetNumberOfTower(); i++)
                    {
                        slot.towerLockStatus.Add(false);
                    }
                    WriteSlotData(slot, slot.Id);
                }

                // Only missing entries are appended, starting at the stored count, so index 0 is
                // set unlocked only when the stored weapon list was empty. Existing entries are
                // never changed.
                if (slot.weaponUnlockStatus.Count < Singleton<WeaponParameter>.Instance.GetNumberOfWeapon())
                {
                    for (int i = slot.weaponUnlockStatus.Count; i < Singleton<WeaponParameter>.Instance.GetNumberOfWeapon(); i++)
                    {
                        if (i == 0)
                        {
                            slot.weaponUnlockStatus.Add(true);
                        }
                        else
                        {
                            slot.weaponUnlockStatus.Add(false);
                        }
                    }
                    WriteSlotData(slot, slot.Id);
                }                

                // Runs after all padding has been saved, so MiddleDelivery and the read flag
                // always see the padded slot.
                MiddleDelivery.Instance.SetGameValue(slot);

                Config.Instance.IsReadedSlotData = true;

                return slot;
            }
            Debug.LogError("Cannot read slot data.");
            return null;
        }

        /// <summary>
        /// Reads the slot first, which also pushes it to MiddleDelivery, then resets and saves it.
        /// The slot key must already exist, since ReadSlotData returns null otherwise.
        /// </summary>
        internal void ResetSlotData(int id)
        {
            Slot tempSlot = ReadSlotData(id);
            tempSlot.Reset();
            slot = tempSlot;
            this.slotId = id;
            WriteSlotData();
        }

        public int ReadKillEnemyCount()
        {
            return PlayerPrefs.GetInt(KEY_KILL_ENEMY_COUNT, 0);
        }

        /// <summary>
        /// Returns 0 when never written; WriteDataBackToWMap stores 1.
        /// </summary>
        public int ReadDataBackToWMap()
        {
            return PlayerPrefs.GetInt("backtowmap");
        }

        /// <summary>
        /// Per-tower flag under its own key. A missing key reads as 0, so only an explicit 1 counts
        /// as unlocked.
        /// </summary>
        public bool ReadDataUnlockUlti2(int id)
        {
            string key = "ulti2_tower_" + id.ToString();
            if (PlayerPrefs.GetInt(key) == 1)
            {
                return true;
            }
            return false;
        }

        public void WriteDataUnlockUlti2(int id)
        {
            string key = "ulti2_tower_" + id.ToString();
            PlayerPrefs.SetInt(key, 1);
            PlayerPrefs.Save();
        }
        public void ClearDataUnlockUlti2(int id)
        {
            string key = "ulti2_tower_" + id.ToString();
            PlayerPrefs.SetInt(key, 0);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Applies the same list to every slot index below the configured slot count that already
        /// has data, skipping missing slots. The cached slot keeps its old list.
        /// </summary>
        internal void WriteMapsIdUnlockBuyMoney(List<int> mapsIdUnlockBuyMoney)
        {
            for (int i = 0; i < Config.Instance.SlotCount; i++)
            {
                string key = KEY_SLOT_PREFIX + i;
                if (PlayerPrefs.HasKey(key))
                {
                    string rawData = PlayerPrefs.GetString(key);
                    Slot tempSlot = JsonMapper.ToObject<Slot>(rawData);

                    tempSlot.mapsIdUnlockBuyMoney = mapsIdUnlockBuyMoney;

                    WriteSlotData(tempSlot, i);
                }
            }
        }

        public void WriteSound(bool sound)
        {
            PlayerPrefs.SetInt(KEY_SOUND, sound ? 1 : 0);
        }
        public void WriteMusic(bool music)
        {
            PlayerPrefs.SetInt(KEY_MUSIC, music ? 1 : 0);
        }

        public void WriteVibration(bool vibration)
        {
            PlayerPrefs.SetInt(KEY_VIBRATE, vibration ? 1 : 0);
        }

        public void WriteBlockAds(bool blockAds)
        {
            PlayerPrefs.SetInt(KEY_BLOCK_AD, blockAds ? 1 : 0);
        }

        internal void WriteBuyAll(bool buyAll)
        {
            PlayerPrefs.SetInt(KEY_BUY_ALL, buyAll ? 1 : 0);
        }

        internal void WriteRestore(bool restore)
        {
            PlayerPrefs.SetInt(KEY_RESTORE, restore ? 1 : 0);
        }

        internal void WriteUpdate1(bool update1)
        {
            PlayerPrefs.SetInt(KEY_UPDATE_1, update1 ? 1 : 0);
        }

        internal void WriteRate()
        {
            PlayerPrefs.SetInt(KEY_RATE, 1);
        }

        public void WriteGamesCount(int count)
        {
            PlayerPrefs.SetInt(KEY_GAMES_COUNT, count);
        }

        public void WriteNextRatePopupGamesCount(int nextRatePopupGamesCount)
        {
            PlayerPrefs.SetInt(KEY_NEXT_RATE_POPUP_GAMES_COUNT, nextRatePopupGamesCount);
        }

        /// <summary>
        /// Changes only the cached slot and writes it under the cached index, so ReadSlotData must
        /// already have run for the intended slot.
        /// </summary>
        public void WriteMapStatus(List<MapStatus> mapStatus)
        {            
            slot.mapStatus = mapStatus;
            WriteSlotData();
        }

        /// <summary>
        /// Rewrites every existing slot with the given list, the same way as
        /// WriteMapsIdUnlockBuyMoney, and leaves the cached slot as it was.
        /// </summary>
        public void WriteTowerLockStatus(List<bool> towerUnlockStatus)
        {
            for (int i = 0; i < Config.Instance.SlotCount; i++)
            {
                string key = KEY_SLOT_PREFIX + i;
                if (PlayerPrefs.HasKey(key))
                {
                    string rawData = PlayerPrefs.GetString(key);
                    Slot tempSlot = JsonMapper.ToObject<Slot>(rawData);

                    tempSlot.towerLockStatus = towerUnlockStatus;

                    WriteSlotData(tempSlot, i);
                }
            }
           
        }

        /// <summary>
        /// Besides replacing the weapon list in every existing slot, sets the first eight tower
        /// entries to true. Each slot's tower list needs at least eight entries, or the indexer
        /// throws.
        /// </summary>
        public void WriteWeaponUnlockStatus(List<bool> weaponUnlockStatus)
        {
            for (int i = 0; i < Config.Instance.SlotCount; i++)
            {
                string key = KEY_SLOT_PREFIX + i;
                if (PlayerPrefs.HasKey(key))
                {
                    string rawData = PlayerPrefs.GetString(key);
                    Slot tempSlot = JsonMapper.ToObject<Slot>(rawData);

                    tempSlot.weaponUnlockStatus = weaponUnlockStatus;
                    for (int j = 0; j < 8; j++)
                    {
                        tempSlot.towerLockStatus[j] = true;
                    }

                    WriteSlotData(tempSlot, i);
                }
            }

        }

        /// <summary>
        /// Creates the slots from 0 to slotCount minus 1 that do not exist yet, and merges the
        /// given defaults into those that do.
        /// </summary>
        public void FirstWriteSlotData(List<bool> towerLockStatus, List<bool> weaponLockStatus, int slotCount)
        {
            for (int i = 0; i < slotCount; i++)
            {
                string key = KEY_SLOT_PREFIX + i;
                if (!PlayerPrefs.HasKey(key))
                {
                    Slot tempSlot = new Slot();

                    tempSlot.towerLockStatus = towerLockStatus;
                    tempSlot.weaponUnlockStatus = weaponLockStatus;

                    // New slots get 100 locked maps, with the first one opened at zero stars.
                    for (int j = 0; j < 100; j++)
                    {
                        tempSlot.mapStatus.Add(MapStatus.Lock);
                    }

                    tempSlot.mapStatus[0] = MapStatus.ZeroStar;

                    WriteSlotData(tempSlot, i);
                }
                else
                {
                    string rawData = PlayerPrefs.GetString(key);
                    Slot tempSlot = JsonMapper.ToObject<Slot>(rawData);

                    if(tempSlot.towerLockStatus == null)
                    {
                        tempSlot.towerLockStatus = new List<bool>();
                    }
                    // Merges by index: a stored true stays true, a stored false takes the default,
                    // and entries past the stored length are appended. For example, stored [true,
                    // false] with defaults [false, true, false] becomes [true, true, false].
                    for(int j = 0; j < towerLockStatus.Count; j++)
                    {
                        if(j < tempSlot.towerLockStatus.Count)
                        {
                            tempSlot.towerLockStatus[j] = tempSlot.towerLockStatus[j] ? true : towerLockStatus[j];
                        }
                        else
                        {
                            tempSlot.towerLockStatus.Add(towerLockStatus[j]);
                        }                     
                    }
                    if(tempSlot.weaponUnlockStatus == null)
                    {
                        tempSlot.weaponUnlockStatus = new List<bool>();
                    }
                    // Weapons merge exactly like towers.
                    for (int j = 0; j < weaponLockStatus.Count; j++)
                    {
                        if (j < tempSlot.weaponUnlockStatus.Count)
                        {
                            tempSlot.weaponUnlockStatus[j] = tempSlot.weaponUnlockStatus[j] ? true : weaponLockStatus[j];
                        }
                        else
                        {
                            tempSlot.weaponUnlockStatus.Add(weaponLockStatus[j]);
                        }
                    }

                    WriteSlotData(tempSlot, i);
                }
            }
        }

        public void WriteKillEnemyCount(int count)
        {
            PlayerPrefs.SetInt(KEY_KILL_ENEMY_COUNT, count);
        }

        /// <summary>
        /// Sets the back-to-map flag and saves immediately, unlike the setting writers above.
        /// </summary>
        public void WriteDataBackToWMap()
        {
            PlayerPrefs.SetInt("backtowmap", 1);
            PlayerPrefs.Save();
        }
        public void WriteDefaultDataBackToWMap()
        {
            PlayerPrefs.SetInt("backtowmap", 0);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// A map theme counts as unlocked only when its key holds exactly 1; a missing key reads as
        /// 0.
        /// </summary>
        public bool IsMapThemeUnlock(int mapId)
        {
            string key = "map_theme_" + mapId.ToString();
            if(PlayerPrefs.GetInt(key) == 1)
            {
                return true;
            }
            return false;
        }

        public void WriteDataUnlockMapTheme(int mapId)
        {
            string key = "map_theme_" + mapId.ToString();
            PlayerPrefs.SetInt(key, 1);
            PlayerPrefs.Save();
        }
        /// <summary>
        /// Writes 0 rather than deleting the key, and that reads back as locked.
        /// </summary>
        public void ClearDataUnlockMapTheme(int mapId)
        {
            string key = "map_theme_" + mapId.ToString();
            PlayerPrefs.SetInt(key, 0);
            PlayerPrefs.Save();
        }
    }

}
