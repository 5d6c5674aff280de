/*
 * Holds the shared battle state as a singleton created on first access: the wave schedule, active
 * enemies and towers, money, health, speed, and flags for input and popups. The constructor and
 * ResetGameData clear the per-battle counters and lists. The CurrentWaveEndless setter wraps
 * around through EndlessModeManager. SetEnemyData fills the wave schedule, which is then read back
 * by wave index. The tower queries write into lists the caller supplies and clear those lists
 * first. Leaderboard IDs are chosen by map and difficulty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
	public class GameData
	{
		public static string ENEMY_TAG = "enemy";
		public static string ROAD_TAG = "road";
		public static string MINE_TAG = "mine";
		public static string BULLET_TAG = "bullet";
		public static string TOWER_LAYER_NAME = "Tower";
		public static string BULLET_LAYER_NAME = "BulletLow";
	
		private static string ID_LEADERBOARD_ANDROID_NORMAL = "leaderboard_normal";
		private static string ID_LEADERBOARD_ANDROID_HARD = "leaderboard_hard";
		private static string ID_LEADERBOARD_ANDROID_NIGHTMARE = "leaderboard_nightmare";

		private static string ID_LEADERBOARD_ANDROID_NORMAL_2 = "leaderboard_normal_2";
		private static string ID_LEADERBOARD_ANDROID_HARD_2 = "leaderboard_hard_2";
		private static string ID_LEADERBOARD_ANDROID_NIGHTMARE_2 = "leaderboard_nightmare_2";

		private static string ID_LEADERBOARD_IOS_NORMAL = "null";
		private static string ID_LEADERBOARD_IOS_HARD = "null";
		private static string ID_LEADERBOARD_IOS_NIGHTMARE = "null";

		/// <summary>
		/// The outer index is the wave and each inner list holds that wave's spawns at their 'no'
		/// positions. SetEnemyData fills it and ResetGameData empties it.
		/// </summary>
		private List<List<EnemyData>> listAllEnemyWave = new List<List<EnemyData>>();
		/// <summary>
		/// GameplayManager declares victory when this list is empty, IsLastEnemyInBattle is set and
		/// health is above zero.
		/// </summary>
		public List<EnemyModel> listActiveEnemy = new List<EnemyModel>();
		private List<TowerModel> listActiveTower = new List<TowerModel>();

		/// <summary>
		/// The tower events are raised only by AddTowerToActiveList and RemoveTowerFromActiveList,
		/// not by editing this list or replacing it through the setter.
		/// </summary>
		public List<TowerModel> ListActiveTower {
			get {
				return listActiveTower;
			}
			set {
				listActiveTower = value;
			}
		}

		public List<int> towerIdsSelected = new List<int> ();

		public int WeaponId { get; set; }

		public int MapID { get; set; }

		public BattleLevel BattleLevel { get; set; }

		public bool IsGameOver { get; set; }

		public int Money { get; set; }

		public int CurrentHealth { get; set; }

		public int TotalHealth { get; set; }

		public bool IsPause { get; set; }

		public int TotalEnemyKilledInBattle { get; set; }

		public int TotalWave { get; set; }

		public int CurrentWave { get; set; }

		private int currentWaveEndless;

		/// <summary>
		/// Setting a value past waveLoopEnd counts one more loop and stores waveLoopBegin instead.
		/// For example, with begin 10 and end 14, setting 15 stores 10. Every write reads
		/// EndlessModeManager.Instance.
		/// </summary>
		public int CurrentWaveEndless {
			get {
				return currentWaveEndless;
			}

			set {
				currentWaveEndless = value;
				if (value > EndlessModeManager.Instance.waveLoopEnd) {
					EndlessModeManager.Instance.IncreaseLoopAmount ();
					currentWaveEndless = EndlessModeManager.Instance.waveLoopBegin;
				}
			}
		}

		public int TotalWavesPassed { get; set; }

		public bool IsBuying { get; set; }

		public bool IsMovingSpecialWeapon { get; set; }

		public int NumberOfLine { get; set; }

		public bool IsLastEnemyInBattle { get; set; }

		public int DeltaTimeWave { get; set; }

		public int PercentAirCraft { get; set; }

		public bool IsVictory { get; set; }

		private float speed;

		/// <summary>
		/// The setter copies the value into Time.timeScale, so Speed 0 also stops Unity's scaled
		/// time.
		/// </summary>
		public float Speed {
			get {
				return speed;
			}
			set {
				speed = value;
				Time.timeScale = speed;
            }
		}

		/// <summary>
		/// GameplayManager sets this to true at the start of StartReload, and ReloadDone clears it.
		/// </summary>
		public bool isRestart = false;

		public event Action <TowerModel> OnTowerAdded;

		/// <summary>
		/// The bool tells whether the tower was sold.
		/// </summary>
		public event Action <TowerModel, bool> OnTowerRemoved;

		public bool isTouchTower = false;

		public bool isTouchButton = false;

		public bool isAPopupOpen = false;

		public bool isTouchDiamond = false;

		public bool isGameStarted = false;

		public MouseWeaponStatus mouseWeaponStatus;

		public int ColectedDiamonds {
			get;
			set;
		}

		private static GameData instance;

		/// <summary>
		/// The first access runs the constructor, which resets the data and therefore needs
		/// EndlessModeManager.Instance to exist.
		/// </summary>
		public static GameData Instance {
			get {
				if (instance == null) {
					instance = new GameData ();
				}
				return instance;
			}
		}

		public GameData ()
		{
			ResetGameData ();
		}

		/// <summary>
		/// A reset leaves MapID, BattleLevel, WeaponId, TotalHealth, DeltaTimeWave, Speed,
		/// IsVictory, towerIdsSelected and the event subscribers unchanged, so a restart keeps the
		/// chosen map and setup.
		/// </summary>
		public void ResetGameData ()
		{
			IsGameOver = false;
			isGameStarted = false;
			Money = 0;
			CurrentHealth = 0;
			IsPause = false;
			TotalWave = 0;
			TotalWavesPassed = 0;
			CurrentWave = 0;
			// This goes through the wrapping setter, so EndlessModeManager.Instance must be
			// available even in campaign mode.
			CurrentWaveEndless = EndlessModeManager.Instance.waveLoopBegin;
			TotalEnemyKilledInBattle = 0;
			IsBuying = false;
			IsMovingSpecialWeapon = false;
			NumberOfLine = 0;
			IsLastEnemyInBattle = false;
			PercentAirCraft = 0;
			listAllEnemyWave.Clear ();
			listActiveEnemy.Clear ();
			ListActiveTower.Clear ();
			ColectedDiamonds = 0;
		}

		/// <summary>
		/// Waves and slots are placed with List.Insert, so they must arrive in order. A wave index
		/// above the stored count, or a 'no' above that wave's current length, throws. A wave index
		/// at or past the count starts a new inner list.
		/// </summary>
		public void SetEnemyData (int wave, int no, int time, int id, int gate)
		{
			EnemyData enemyData = new EnemyData (time, id, gate);
			if (wave >= listAllEnemyWave.Count) {
				List<EnemyData> lst = new List<EnemyData> ();
				lst.Insert (no, enemyData);
				listAllEnemyWave.Insert (wave, lst);
			} else {
				List<EnemyData> lst = listAllEnemyWave [wave];
				lst.Insert (no, enemyData);
			}
			// The last call sets the count, so loading waves 0 to 4 in order leaves TotalWave at
			// 5.
			TotalWave = wave + 1;
		}

		/// <summary>
		/// Returns null rather than an empty list for a wave index at or past the number of loaded
		/// waves.
		/// </summary>
		public List<EnemyData> GetListEnemyWithWave (int wave)
		{
			if (wave >= listAllEnemyWave.Count) {
				return null;
			}
			return listAllEnemyWave [wave];	
		}

		/// <summary>
		/// Both ends are inclusive, so begin 2 and end 4 give three waves. The outer list is new,
		/// but its inner lists are the stored ones.
		/// </summary>
		public List<List<EnemyData>> GetListEnemyWithWaveBeginNEnd (int beginIndex, int endIndex)
		{
			if (beginIndex < 0 || endIndex >= listAllEnemyWave.Count) {
				return null;
			}
			return listAllEnemyWave.GetRange (beginIndex, endIndex - beginIndex + 1);
		}

		public void AddTowerToActiveList (TowerModel towerModel)
		{
			ListActiveTower.Add (towerModel);
			if (OnTowerAdded != null) {
				OnTowerAdded (towerModel);
			}
		}

		/// <summary>
		/// The OnTowerRemoved event is raised whether or not the tower was in the list.
		/// </summary>
		public void RemoveTowerFromActiveList (TowerModel towerModel, bool isSold)
		{
			ListActiveTower.Remove (towerModel);
			if (OnTowerRemoved != null) {
				OnTowerRemoved (towerModel, isSold);
			}
		}

		/// <summary>
		/// Compares squared distances, and a tower exactly at the range is included. For example,
		/// range 3 gives rangeSqr 9, so a tower offset by (2,2), squared distance 8, is in range.
		/// The Vector2 cast drops z.
		/// </summary>
		public void GetInRangeTowers (Vector2 centerPoint, float range,
			List<TowerModel> towers, List<TowerModel> inRangeTowers)
		{
			inRangeTowers.Clear ();
			float rangeSqr = range * range;
			for (int i = 0; i < towers.Count; ++i) {
				TowerModel tower = towers [i];
				if (Vector2.SqrMagnitude ((Vector2)tower.transform.position - centerPoint) <= rangeSqr) {
					inRangeTowers.Add (tower);
				}
			}
		}

		/// <summary>
		/// Keeps at most maxTowers towers. Once full, each new tower replaces the farthest one kept
		/// if it is strictly closer. The result is unsorted, and squaredDistances stays
		/// index-aligned with nearestTowers. A maxTowers of zero or less keeps nothing. This method
		/// reads CachedPosition rather than the transform.
		/// </summary>
		public void GetNearestTowers (Vector2 centerPoint, int maxTowers,
			List<TowerModel> towers, List<TowerModel> nearestTowers, List<float> squaredDistances)
		{
			nearestTowers.Clear ();
			squaredDistances.Clear ();

			for (int i = 0; i < towers.Count; ++i) {
				TowerModel tower = towers [i];
				// Fill phase: the first maxTowers towers are taken without any comparison.
				if (nearestTowers.Count < maxTowers) {
					nearestTowers.Add (tower);
					squaredDistances.Add (Vector2.SqrMagnitude (tower.CachedPosition - centerPoint));
				} else {
					float squaredDistance = Vector2.SqrMagnitude (tower.CachedPosition - centerPoint);
					int farthestIndex = -1;
					for (int j = 0; j < squaredDistances.Count; ++j) {
						if (farthestIndex < 0 || squaredDistances [j] > squaredDistances [farthestIndex]) {
							farthestIndex = j;
						}
					}
					// For example, kept distances [4, 9] and a new tower at 5 give [4, 5]. A tie
					// keeps the earlier tower.
					if (farthestIndex >= 0 && squaredDistance < squaredDistances [farthestIndex]) {
						squaredDistances [farthestIndex] = squaredDistance;
						nearestTowers [farthestIndex] = tower;
					}
				}
			}
		}

		/// <summary>
		/// Allocates a new list on every call and searches ListActiveTower.
		/// </summary>
		[Obsolete]
		public List<TowerModel> GetInRangeTowers (Vector2 centerPoint, float range)
		{
			List<TowerModel> inRangeTowers = new List<TowerModel> ();
			GetInRangeTowers (centerPoint, range, ListActiveTower, inRangeTowers);
			return inRangeTowers;
		}

		/// <summary>
		/// Searches ListActiveTower and writes into a list the caller supplies.
		/// </summary>
		public void GetInRangeTowers (Vector2 centerPoint, float range, List<TowerModel> inRangeTowers)
		{
			GetInRangeTowers (centerPoint, range, ListActiveTower, inRangeTowers);
		}

		[Obsolete]
		public List<TowerModel> GetNearestTowers (Vector2 centerPoint, int maxTowers, List<TowerModel> towers)
		{
			List<TowerModel> nearestTowers = new List<TowerModel> ();
			List<float> squaredDistances = new List<float> ();
			GetNearestTowers (centerPoint, maxTowers, towers, nearestTowers, squaredDistances);
			return nearestTowers;
		}

		/// <summary>
		/// The map comes from the singleton's MapID and the difficulty from the argument. Only maps
		/// 20 and 21 have boards; any other map or level returns string.Empty.
		/// </summary>
		public string GetLeaderboardID(BattleLevel battleLevel)
		{
			string leaderboardID = string.Empty;

			switch (GameData.Instance.MapID) {
			case 20:
				switch (battleLevel) {
				case BattleLevel.Normal:
					leaderboardID = ID_LEADERBOARD_ANDROID_NORMAL;
					break;
				case BattleLevel.Hard:
					leaderboardID = ID_LEADERBOARD_ANDROID_HARD;
					break;
				case BattleLevel.Nightmare:
					leaderboardID = ID_LEADERBOARD_ANDROID_NIGHTMARE;
					break;
				}
				break;
			case 21:
				switch (battleLevel) {
				case BattleLevel.Normal:
					leaderboardID = ID_LEADERBOARD_ANDROID_NORMAL_2;
					break;
				case BattleLevel.Hard:
					leaderboardID = ID_LEADERBOARD_ANDROID_HARD_2;
					break;
				case BattleLevel.Nightmare:
					leaderboardID = ID_LEADERBOARD_ANDROID_NIGHTMARE_2;
					break;
				}
				break;
			}

			return leaderboardID;
		}
	}
}
