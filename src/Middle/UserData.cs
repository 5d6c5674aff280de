/*
 * Keeps the selected slot's progress in memory and persists each change through ReadWriteData. The
 * highest, last and current map ids, and the maps bought with money, go straight to PlayerPrefs.
 * SetAllValue(Slot) has to run first, since every list starts empty and lookups before then log
 * errors or return defaults. Map statuses are compared by their enum order, so a status can only
 * ever rise, and finishing a map opens the next locked one.
 */
using UnityEngine;
using System.Collections.Generic;
using Data;
using Gameplay;
using Parameter;

namespace Middle
{
	public class UserData
	{
		/// <summary>
		/// Prefix for each map's PlayerPrefs purchase key; for map 4 the key is "UnlockedMap4".
		/// </summary>
		public const string KeyUnlockMap = "UnlockedMap";
		private bool isHighLightNextLevel;
		public bool playedEndgameVideo = false;
		public bool playedGameplayVideo_ForMoney = false;
		public bool playedGameplayVideo_ForLife = false;
		public bool isPlayingVideoAds = false;

		private List<MapStatus> mapStatus = new List<MapStatus> ();
		private List<bool> towerUnlockStatus = new List<bool> ();
		private List<bool> weaponUnlockStatus = new List<bool> ();
		private List<int> mapsIdUnlockBuyMoney = new List<int> ();

		private static UserData instance;
		public int SlotIdSelecting { get; set; }

		
		public UserData()
		{
		}

		/// <summary>
		/// Clears the three played-video flags but leaves isPlayingVideoAds unchanged.
		/// </summary>
		public void resetDataPlayVideo()
		{
			playedEndgameVideo = false;
			playedGameplayVideo_ForMoney = false;
			playedGameplayVideo_ForLife = false;
		}

		public static UserData Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new UserData();
				}
				return instance;
			}
		}

		/// <summary>
		/// Reads 0 when the key was never set, and writes are flushed at once with
		/// PlayerPrefs.Save. The two map ids below are set without that call.
		/// </summary>
		public int highestMapIdUnlocked {
			get
			{
				return PlayerPrefs.GetInt("HIGHEST_MAP_ID", 0);
			}
			set
			{
				PlayerPrefs.SetInt("HIGHEST_MAP_ID", value);
				PlayerPrefs.Save();
			}
		}

		public int lastMapIdPlayed {
			get
			{
				return PlayerPrefs.GetInt("LAST_MAP_ID", 0);
			}
			set
			{
				PlayerPrefs.SetInt("LAST_MAP_ID", value);
			}
		}

		public int currentMapPlay {
			get
			{
				return PlayerPrefs.GetInt("CURRENT_MAP_ID", 0);
			}
			set
			{
				PlayerPrefs.SetInt("CURRENT_MAP_ID", value);
			}
		}

		/// <summary>
		/// Adds one but never goes past 9: a current map of 3 gives 4, while a current map of 9 or
		/// more gives itself.
		/// </summary>
		public int nextMapPlay {
			get
			{
				if(currentMapPlay<9)
				{
					return currentMapPlay+1;
				}
				return currentMapPlay;
			}
		}

		public bool IsHighLightNextLevel {
			get
			{
				return isHighLightNextLevel;
			}
			set
			{
				isHighLightNextLevel = value;
			}
		}

		/// <summary>
		/// Each status counts as its integer enum value, and values at or below zero add nothing.
		/// </summary>
		public int StarCount
		{
			get
			{
				int count = 0;
				foreach (MapStatus item in mapStatus)
				{
					count += item <= 0 ? 0 : (int)item;
				}
				return count;
			}
		}

		/// <summary>
		/// Replaces only the map and tower lists, leaving the weapons, the bought maps and
		/// SlotIdSelecting from before.
		/// </summary>
		public void SetAllValue(List<MapStatus> mapStatus, List<bool> towerUnlockStatus)
		{
			this.mapStatus = mapStatus;
			this.towerUnlockStatus = towerUnlockStatus;
		}

		/// <summary>
		/// Keeps references to the Slot's lists, not copies, so the writes below also change the
		/// Slot.
		/// </summary>
		public void SetAllValue (Slot slot)
		{
			SlotIdSelecting = slot.Id;
			mapStatus = slot.mapStatus;
			towerUnlockStatus = slot.towerLockStatus;
			weaponUnlockStatus = slot.weaponUnlockStatus;
			mapsIdUnlockBuyMoney = slot.mapsIdUnlockBuyMoney;
		}

		/// <summary>
		/// Sets the tower lock status.
		/// </summary>
		/// <param name="towerId">Tower identifier.</param>
		/// <param name="status">Status.</param>
		public void SetTowerLockStatus(int towerId, bool status)
		{
			// After a change the whole list is written out. An id at or past the end only logs an
			// error, and nothing is saved.
			if (towerId < towerUnlockStatus.Count)
			{
				towerUnlockStatus[towerId] = status;
				ReadWriteData.Instance.WriteTowerLockStatus(towerUnlockStatus);
			}
			else
			{
				Debug.LogError("towerId out of range.");
			}
		}

		public bool GetTowerUnlockStatus(int towerId)
		{
			if (towerId >= 0 && towerId < towerUnlockStatus.Count)
			{
				return towerUnlockStatus[towerId];
			}
			else
			{
				Debug.LogError("towerId out of range.");
				return false;
			}
		}

		public List<bool> GetTowerLockStatus()
		{
			return towerUnlockStatus;
		}

		public int GetTowerCount()
		{
			return towerUnlockStatus.Count;
		}

		/// <summary>
		/// An id outside the list counts as unlocked (true), unlike a tower lookup, which returns
		/// false.
		/// </summary>
		internal bool GetWeaponLockStatus (int id)
		{
			if (id >= 0 && id < weaponUnlockStatus.Count)
			{
				return weaponUnlockStatus[id];
			}
			return true;
		}

		/// <summary>
		/// Unlock a weapon
		/// </summary>
		/// <param name="id">The ID of weapon</param>
		public void SetWeaponLockStatus (int id)
		{
			// Can only unlock. It sets the entry to true and then persists the full weapon list.
			if (id < weaponUnlockStatus.Count)
			{
				weaponUnlockStatus[id] = true;
				ReadWriteData.Instance.WriteWeaponUnlockStatus(weaponUnlockStatus);
			}
			else
			{
				Debug.LogError("weaponId out of range.");
			}
		}

		internal bool GetMapThemeLockStatus (int mapId)
		{
			return ReadWriteData.Instance.IsMapThemeUnlock(mapId);
		}
		
		/// <summary>
		/// Unlock a map theme
		/// </summary>
		/// <param name="mapId">The ID of map</param>
		public void SetMapThemeLockStatus (int mapId)
		{
			
			ReadWriteData.Instance.WriteDataUnlockMapTheme(mapId);
		}

		/// <summary>
		/// A status that is not greater than the stored one is ignored and nothing is written.
		/// Example: raising map 2 from ZeroStar to TwoStar saves it, and if map 3 is Lock it also
		/// becomes ZeroStar.
		/// </summary>
		public void SetMapStatus(int mapId, MapStatus mapStatus)
		{
			if (mapId < this.mapStatus.Count)
			{
				if (mapStatus > this.mapStatus[mapId])
				{
					this.mapStatus[mapId] = mapStatus;
					if (mapId + 1 < this.mapStatus.Count && this.mapStatus[mapId+1] == MapStatus.Lock)
					{
						this.mapStatus[mapId+1] = MapStatus.ZeroStar;
					}
					ReadWriteData.Instance.WriteMapStatus(this.mapStatus);
				}
			}
			else
			{
				Debug.LogError("mapId out of range.");
			}
		}

		/// <summary>
		/// A star number outside 0 to 5 falls back to ZeroStar.
		/// </summary>
		public void SetMapStatus(int mapId, int starNumber)
		{
			MapStatus val = MapStatus.ZeroStar;
			switch (starNumber)
			{
			case 0:
				{
					val = MapStatus.ZeroStar;
					break;
				}
			case 1:
				{
					val = MapStatus.OneStar;
					break;
				}
			case 2:
				{
					val = MapStatus.TwoStar;
					break;
				}
			case 3:
				{
					val = MapStatus.ThreeStar;
					break;
				}
			case 4:
				{
					val = MapStatus.FourStar;
					break;
				}
			case 5:
				{
					val = MapStatus.FiveStar;
					break;
				}
			}
			SetMapStatus(mapId, val);
		}

		/// <summary>
		/// Out-of-range ids log an error and read as Lock.
		/// </summary>
		public MapStatus GetMapStatus(int mapId)
		{
			if (mapId < mapStatus.Count)
			{
				return mapStatus[mapId];
			}
			else
			{
				Debug.LogError("mapId out of range.");
				return MapStatus.Lock;
			}
		}

		public List<MapStatus> GetMapStatus()
		{
			return mapStatus;
		}



		/// <summary>
		/// Every map in the same area as mapId is added to the bought list once. Then mapId is set
		/// to ZeroStar through SetMapStatus, which does nothing if the stored status is already
		/// ZeroStar or higher. The list is persisted even when it did not change.
		/// </summary>
		public void SetAreaStatus(int mapId)
		{
			MapStatus val = MapStatus.ZeroStar;

			// Mở khoá area nó nằm trong
			List<MapInfo> arrayMap = WorldMapParameter.Instance.GetListMap();
			int areaId = WorldMapParameter.Instance.GetAreaId(mapId);

			foreach(MapInfo map in arrayMap)
			{
				if(map.areaId == areaId)
				{
					int mapIdTemp = map.id;
					if(!mapsIdUnlockBuyMoney.Contains(mapIdTemp))
					{
						mapsIdUnlockBuyMoney.Add(mapIdTemp); // add
					}
				}

				if(map.id == mapId)
				{
					// mở lock map
					SetMapStatus(mapId,val);
				}
			}

			ReadWriteData.Instance.WriteMapsIdUnlockBuyMoney(mapsIdUnlockBuyMoney);
		}

		/// <summary>
		/// The PlayerPrefs key stops a map from being added twice. If the key already exists, the
		/// in-memory list is left as it is.
		/// </summary>
		public void SetUnlockMapBuyMonney(int mapId)
		{
			// lưu ý check trùng
			if (!PlayerPrefs.HasKey(KeyUnlockMap + mapId.ToString()))
			{
				PlayerPrefs.SetInt(KeyUnlockMap + mapId.ToString(), 1); // Unlock
				mapsIdUnlockBuyMoney.Add(mapId); // add
			}
		}

		/// <summary>
		/// Checks only the in-memory list loaded from the slot or added to during this run.
		/// </summary>
		public bool HasUnlockedMap(int mapId)
		{
			return mapsIdUnlockBuyMoney.Contains(mapId); // unclock
		}

		public bool CheckIfTowerHasUnlockUlti2(TowerModel towermodel)
		{
			return towermodel.UnlockUlti2;
		}

		/// <summary>
		/// Index 0 needs map 9, and index 1 needs map 19, to hold a status other than Lock or
		/// ZeroStar, meaning at least one star was earned. Any other index returns false.
		/// </summary>
		public bool IsUnlockEndlessMap(int endlessMapIndex)
		{
			bool isUnlock = false;

			// endlessMapIndex==0 --> Crater Map
			// endlessMapIndex==1 --> Tower Map
			switch(endlessMapIndex)
			{
				case 0:
					MapStatus mapStatusCrater = GetMapStatus(9);
					if(mapStatusCrater!=MapStatus.Lock && mapStatusCrater!=MapStatus.ZeroStar)
					{
						isUnlock = true;
					}
					break;
				case 1:
					MapStatus mapStatusTower = GetMapStatus(19);
					if(mapStatusTower!=MapStatus.Lock && mapStatusTower!=MapStatus.ZeroStar)
					{
						isUnlock = true;
					}
					break;
				default:
					break;
			}
			return isUnlock;

		}

	}
}
