/*
 * Holds save-slot data and forwards settings, tower and unlock queries to the Config, UserData and
 * TowerParameter singletons, so callers need only one entry point. SetGameValue loads a chosen
 * Slot into both Config and UserData. UserData then works on the Slot's own list objects, so later
 * unlocks made through UserData also change that Slot.
 */
using UnityEngine;
using System.Collections.Generic;
using Data;
using Gameplay;
using Parameter;

namespace Middle
{
	public class MiddleDelivery
	{
		private static MiddleDelivery instance;

		public MiddleDelivery()
		{
		}

		/// <summary>
		/// Created on first read and reused after that; nothing guards against two threads reading
		/// it at once.
		/// </summary>
		public static MiddleDelivery Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new MiddleDelivery();
				}
				return instance;
			}
		}

		public int GetSlotCount()
		{
			return Config.Instance.GetSlotCount ();
		}

		/// <summary>
		/// Until this runs, UserData's lists are empty, so its tower lookups log an error and
		/// return false.
		/// </summary>
		public void SetGameValue(Slot slot)
		{
			Config.Instance.SetAllValue(slot);
			UserData.Instance.SetAllValue(slot);
		}

		/// <summary>
		/// Sums the stars in whatever map list UserData currently holds, which is the last slot
		/// passed to SetGameValue.
		/// </summary>
		public int GetStarCount()
		{
			return UserData.Instance.StarCount;
		}

		public bool Music {
			get {
				return Config.Instance.Music;
			}
			set {
				Config.Instance.Music = value;
			}
		}

		public bool Sound {
			get {
				return Config.Instance.Sound;
			}
			set {
				Config.Instance.Sound = value;
			}
		}

		/// <summary>
		/// Reads and writes Config.Vibration under this property's own spelling.
		/// </summary>
		public bool Vibation {
			get {
				return Config.Instance.Vibration;
			}
			set {
				Config.Instance.Vibration = value;
			}
		}

		internal int GetPrice (int id, int level)
		{
			return TowerParameter.Instance.GetPrice(id, level);
		}

		internal bool GetUnlockTowerStatus (int towerId)
		{
			return UserData.Instance.GetTowerUnlockStatus(towerId);
		}

		/// <summary>
		/// Ids outside the weapon list return true, because that is what
		/// UserData.GetWeaponLockStatus returns for them.
		/// </summary>
		internal bool GetUnlockWeaponStatus (int weaponId)
		{
			return UserData.Instance.GetWeaponLockStatus(weaponId);
		}

		internal bool GetIsAirAttack (int id)
		{
			return TowerParameter.Instance.GetIsAirAttack(id);
		}
	}

	public class Slot
	{
		public int Id;
		public int starCount = 0;
		public int starTotal = 0;
		
		public List<bool> towerLockStatus = new List<bool>();
		public List<bool> towerUltimateLockStatus = new List<bool>();
		public List<bool> weaponUnlockStatus = new List<bool>();
		public List<bool> mapThemeUnlockStatus = new List<bool>();
		public List<MapStatus> mapStatus = new List<MapStatus>();
		public List<int> mapsIdUnlockBuyMoney = new List<int>();
		
		public Slot()
		{
		}

		/// <summary>
		/// With three maps, the statuses become ZeroStar, Lock, Lock. An empty map list is left as
		/// it is, and the tower, weapon, theme and bought-map lists are not touched.
		/// </summary>
		public void Reset()
		{
			if(mapStatus.Count>0)
			{
				mapStatus[0]=Middle.MapStatus.ZeroStar;
				for (int i = 1; i < mapStatus.Count; i++)
				{
					mapStatus[i]=Middle.MapStatus.Lock;
				}
			}
			starCount = 0;
			starTotal = 0;
		}
	}
}
