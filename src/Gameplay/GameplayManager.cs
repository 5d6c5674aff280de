/*
 * Runs a battle scene. Awake resets the shared GameData and instantiates the map prefab under this
 * object. Start initializes data, speed and UI. Each frame it refreshes the wave, money and health
 * displays, handles the Escape key and checks for victory. It routes wave starts, health loss,
 * death and speed through the game mode in ModeManager, and raises events for victory, end of
 * game, reload, pause and unpause. StartReload rebuilds the battle in place by resetting GameData
 * and reloading every spawner and pool. ShowAfterReload then runs Init again and passes ReloadDone
 * to CustomInvoke with 0.5.
 */
using System;
using System.Collections.Generic;
using GeneralVariable;
using UnityEngine;

namespace Gameplay
{
	public class GameplayManager : SingletonMonoBehaviour<GameplayManager>
	{
		/// <summary>
		/// Update reassigns this every frame to GameData's list object, so it is the same list, not
		/// a copy.
		/// </summary>
		[NonSerialized] public List<TowerModel> listTowerActive = new List<TowerModel> ();

		public event Action OnVictoryEvent;

		public event Action OnEndGameEvent;

		public event Action OnReloadEvent;

		public event Action OnPaused;

		public event Action OnUnpaused;

		#region Mono
		public void Awake ()
		{
			// The reset leaves MapID in place, so LoadMap still instantiates the map chosen before
			// the scene loaded.
			GameData.Instance.ResetGameData ();
			LoadMap ();
		}

		public void Start ()
		{
			Init ();
		}

		void Update ()
		{
			listTowerActive = GameData.Instance.ListActiveTower;

			UpdateKeyBack ();
			UpdateWave ();
			UpdateMoney ();
			UpdateHealth ();
			UpdateVictory ();
		}

		#endregion

		#region Main
		void Init ()
		{
			SetGameData ();
			// GameSpeed must be set before SetNomalSpeed, which applies it to the time scale and
			// divides the physics step by it.
			GameSpeed = 1;
			GameData.Instance.Speed = 1;
			openedEndgamePopup = false;
			MenuBackgroundMusic.Instance.Stop ();
			CanvasController.Instance.InitGame ();
			SetNomalSpeed ();
			UpdateHealth ();
			openUIRoot ();

			switch (Middle.ModeManager.Instance.gameMode) {
			case GameMode.CampaignMode:
				Debug.Log ("Campaign Mode!");
				break;
			case GameMode.EndlessMode:
				InitEndlessMode ();
				break;
			default:
				break;
			}
		}

		void SetGameData ()
		{
			GameData.Instance.IsGameOver = false;
			// Health is restored to TotalHealth here because ResetGameData set it to 0.
			GameData.Instance.CurrentHealth = GameData.Instance.TotalHealth;
			GameData.Instance.Speed = 1;
			GameData.Instance.IsPause = false;
			GameData.Instance.CurrentWave = 0;
			GameData.Instance.TotalWavesPassed = 0;
			GameData.Instance.CurrentWaveEndless = EndlessModeManager.Instance.waveLoopBegin;

			GameData.Instance.TotalEnemyKilledInBattle = 0;
			GameData.Instance.IsBuying = false;
			GameData.Instance.IsVictory = false;
			Middle.UserData.Instance.resetDataPlayVideo ();
		}

		void LoadMap ()
		{
			string mapName = PrefabName.Instance.GetMapPrefabName (GameData.Instance.MapID);
			GameObject g = Instantiate (Resources.Load (mapName)) as GameObject;
			// Parenting the map under the manager means the map is destroyed along with it.
			g.transform.SetParent (this.transform);
			g.transform.position = new Vector3 (0, 0, 0.02f);
		}

		void InitEndlessMode ()
		{
			Debug.Log ("Endless Mode!");
		}
		#endregion

		/// <summary>
		/// Escape is ignored while a video ad or either video popup is open. After game over it
		/// only leads back to the world map, and only once the end-game popup has finished opening.
		/// Otherwise it opens or closes the settings popup depending on its complete flags,
		/// activating the popup's object first.
		/// </summary>
		void UpdateKeyBack ()
		{
			if (Input.GetKeyUp (KeyCode.Escape)) {

				if (Middle.UserData.Instance.isPlayingVideoAds) {
					return;
				}

				if (CanvasController.Instance.gameplayVideoController.isOpen) {
					return;
				}

				if (CanvasController.Instance.endGameVideoController.isOpen) {
					return;
				}

				if (GameData.Instance.IsGameOver) {
					if (CanvasController.Instance.endGamePupupController.isOpenComplete) {
						CanvasController.Instance.endGamePupupController.BackToWorldMap ();
					}
					return;
				}
				CanvasController.Instance.settingPopupController.gameObject.SetActive (true);
				if (CanvasController.Instance.settingPopupController.isCloseComplete) {
					CanvasController.Instance.settingPopupController.Open ();
				}
				if (CanvasController.Instance.settingPopupController.isOpenComplete) {
					CanvasController.Instance.settingPopupController.Close ();
				}
			}
		}

		void UpdateWave ()
		{
			CanvasController.Instance.SetWaveMessage ();
		}

		void UpdateHealth ()
		{
			CanvasController.Instance.SetHealthMessage ();
		}

		void UpdateMoney ()
		{
			CanvasController.Instance.SetMoneyMessage ();
		}

		float countTime = 0;

		void UpdateTime ()
		{
			if (GameData.Instance.CurrentWave > 0 && GameData.Instance.CurrentWave < GameData.Instance.TotalWave) {
				countTime += Time.deltaTime;
				if (countTime > GameData.Instance.DeltaTimeWave / 1000f) {
					countTime = 0;
					StartWave ();
				}
			}
		}

		/// <summary>
		/// Ensures victory fires only once per battle; Init resets it to false.
		/// </summary>
		private bool openedEndgamePopup;

		void UpdateVictory ()
		{
			if (GameData.Instance.IsLastEnemyInBattle && GameData.Instance.listActiveEnemy.Count == 0 && GameData.Instance.CurrentHealth > 0) {
				if (!openedEndgamePopup) {
					openedEndgamePopup = true;
					GameData.Instance.IsVictory = true;
					OnVictory ();
				}
			}
		}

		public void PauseSetting ()
		{
			Pause ();
		}

		public void PauseGame ()
		{
			Pause ();
		}

		void Pause ()
		{
			// Speed 0 first sets timeScale to 0, so the two lines after it must follow. They leave
			// time crawling at 0.001 with a fine physics step instead of stopping it.
			GameData.Instance.Speed = 0;
			Time.timeScale = 0.001f;
			Time.fixedDeltaTime = 0.0001f;
			GameData.Instance.IsPause = true;
			PauseAudioListener ();
		}

		/// <summary>
		/// Resumes at speed 1 regardless of GameSpeed. TonglePauseGame instead resumes through
		/// SetNomalSpeed, which keeps the chosen speed and refreshes the pause and speed buttons.
		/// </summary>
		public void UnPauseGame ()
		{
			GameData.Instance.Speed = 1;
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f;
			GameData.Instance.IsPause = false;
			UnPauseAudioListener ();
		}

		public void PauseAudioListener ()
		{
			AudioListener.pause = true;
		}

		public void UnPauseAudioListener ()
		{
			AudioListener.pause = false;
		}

		public void TonglePauseGame ()
		{
			if (GameData.Instance.IsPause) {
				SetNomalSpeed ();
				if (OnUnpaused != null) {
					OnUnpaused ();
				}
			} else {
				PauseGame ();
				if (OnPaused != null) {
					OnPaused ();
				}
			}
		}

		[SerializeField]
		[Space]
		[Header ("UI Root")]
		GameplayUIRootController gameplayUIRootController;

		public void openUIRoot ()
		{
            // The UI root is shown only when the tutorial condition holds, and
            // gameplayUIRootController must be assigned in the inspector.
            if (gameplayUIRootController.CheckConditionOpenTutorial())
            {
                gameplayUIRootController.gameObject.SetActive(true);
                gameplayUIRootController.openPanelTutWithCondidion();
            }
        }

		public void closeUIRoot ()
		{
			gameplayUIRootController.gameObject.SetActive (false);
		}

		public void Vibrate ()
		{
		}

		public void LoadScene (string sceneName)
		{
			StartCoroutine (GameApplication.Instance.IELoadScene (sceneName));
		}

		/// <summary>
		/// Non-positive damage and an already dead player are ignored. Health can fall below zero:
		/// 3 health and 5 damage leave -2 before the death handling runs.
		/// </summary>
		public void DecreaseHealth (int health)
		{
			if (health <= 0) {
				return;
			}
			if (GameData.Instance.CurrentHealth > 0) {
				GameData.Instance.CurrentHealth -= health;
				if (GameData.Instance.CurrentHealth <= 0) {
					switch (Middle.ModeManager.Instance.gameMode) {
					case GameMode.CampaignMode:
						PlayerDead_CampaignMode ();
						break;
					case GameMode.EndlessMode:
						PlayerDead ();
						break;
					default:
						break;
					}
				}
				UpdateHealth ();
			}
		}

		/// <summary>
		/// When a video exists, the first death pauses and offers the end-game video, and health
		/// stays at or below zero. A later death, or having no video, goes straight to defeat.
		/// </summary>
		void PlayerDead_CampaignMode ()
		{
			if (VideoPlayerManager.Instance.CheckIfVideoExits ()) {
				Pause ();
				if (!Middle.UserData.Instance.playedEndgameVideo) {
					CanvasController.Instance.endGameVideoController.Init ();
				} else {
					UnPauseGame ();
					PlayerDead ();
				}
			} else {
				PlayerDead ();
			}
		}

		public void PlayerDead ()
		{
			// Clamps any negative health back to 0.
			GameData.Instance.CurrentHealth = 0;
			UISoundManager.Instance.PlayDefeat ();
			InitDefeatGUI ();
		}

		public void GetGameplayVideoReward_Money ()
		{
			GameData.Instance.Money += gameplayReward_Money;
			Debug.Log ("get reward gameplay - money !");
		}

		public void GetGameplayVideoReward_Life ()
		{
			GameData.Instance.CurrentHealth += gameplayReward_Life;
			Debug.Log ("get reward gameplay - life !");
		}

		[SerializeField] int gameplayReward_Life;
		[SerializeField] int gameplayReward_Money;

		/// <summary>
		/// Campaign mode shows the defeat popup and endless mode shows the endless results; any
		/// other mode shows nothing.
		/// </summary>
		void InitDefeatGUI ()
		{
			switch (Middle.ModeManager.Instance.gameMode) {
			case GameMode.CampaignMode:
				CanvasController.Instance.endGamePupupController.Init (BattleStatus.Defeat);
				break;
			case GameMode.EndlessMode:
				CanvasController.Instance.endlessResultPopupController.Init ();
				break;
			default:
				break;
			}
		}

		void OnVictory ()
		{
			CanvasController.Instance.endGamePupupController.Init (BattleStatus.Victory);
			UISoundManager.Instance.PlayVictory ();
			if (OnVictoryEvent != null) {
				OnVictoryEvent ();
			}
		}

		[SerializeField]
		[Header ("Reward - Play video game")]
		int endgameRewardAmount;

		public void GetEndingVideoReward ()
		{
			// Adds to the current health, which may be negative after death. For example, -2 plus
			// a reward of 5 leaves 3.
			GameData.Instance.CurrentHealth += endgameRewardAmount;
			Debug.Log ("get reward end game !");
		}

		public void EndGame ()
		{
			// GamesCounter listens to this event to count finished games.
			GameData.Instance.IsGameOver = true;
			if (OnEndGameEvent != null) {
				OnEndGameEvent ();
			}
		}

		#region Gameplay speed
		public float GameSpeed{ get; set; }

		/// <summary>
		/// Applies the chosen speed to time and physics: GameSpeed 2 gives timeScale 2 and
		/// fixedDeltaTime 0.01. GameSpeed must be above zero because it is a divisor.
		/// </summary>
		public void SetNomalSpeed ()
		{
			GameData.Instance.Speed = GameSpeed;
			Time.timeScale = GameSpeed;
			Time.fixedDeltaTime = 0.02f / GameSpeed;
			GameData.Instance.IsPause = false;
			AudioListener.pause = false;
			CanvasController.Instance.pauseButtonController.SetIcon ();
			CanvasController.Instance.speedButtonController.UpdateSpeedView ();
		}
		#endregion

		[SerializeField]
		private GameObject prefabTowerRange;

		private GameObject _towerRange;

		public GameObject towerRange {
			get {
				// Unity's null check also recreates the range object after it has been destroyed.
				if (_towerRange == null) {
					_towerRange = Instantiate (prefabTowerRange);
				}
				return _towerRange;
			}
			set {
				_towerRange = value;
			}
		}

		#region Wave

		public void StartWave ()
		{
			switch (Middle.ModeManager.Instance.gameMode) {
			case GameMode.CampaignMode:
				StartWave_CampaignMode ();
				break;
			case GameMode.EndlessMode:
				StartWave_EndlessMode ();
				break;
			default:
				break;
			}

		}

		/// <summary>
		/// CurrentWave counts the waves started, and the spawner gets a 0-based index, so the third
		/// wave has CurrentWave 3 and index 2.
		/// </summary>
		void StartWave_CampaignMode ()
		{
			if (GameData.Instance.CurrentWave < GameData.Instance.TotalWave) {
				GameData.Instance.CurrentWave++;
				SpawnEnemy.Current.StartWaveNormal (GameData.Instance.CurrentWave - 1);
			}
		}

		/// <summary>
		/// Both blocks can run in one call. Normal waves run until TotalWave. Once
		/// EndlessModeManager reports that the last normal enemy has appeared, the loop wave
		/// CurrentWaveEndless is spawned, and its wrapping setter advances it.
		/// </summary>
		void StartWave_EndlessMode ()
		{
			if (GameData.Instance.CurrentWave < GameData.Instance.TotalWave) {
				GameData.Instance.CurrentWave++;
				GameData.Instance.TotalWavesPassed++;
				SpawnEnemy.Current.StartWaveNormal (GameData.Instance.CurrentWave - 1);
			}

			if (EndlessModeManager.Instance.IsLastEnemyInNormalWave) {
				EndlessModeManager.Instance.FirstTimeIncreaseLoopAmount ();
				SpawnEnemy.Current.StartWaveNormal (GameData.Instance.CurrentWaveEndless);
				GameData.Instance.CurrentWaveEndless++;
				GameData.Instance.TotalWavesPassed++;
			}
		}

		public void ShowStartWaveButton (bool haveFlyEnemy)
		{
			// DeltaTimeWave is in milliseconds, so 3000 becomes 3 seconds.
			CanvasController.Instance.InMapStartWaveButtonsManager.Show (haveFlyEnemy, GameData.Instance.DeltaTimeWave / 1000f);
		}

		#endregion

		#region Reload

		public void StartReload ()
		{
			// Restores normal speed first, so rebuilding does not run while paused. isRestart is
			// set before the reset, and ResetGameData does not clear it.
			SetNomalSpeed ();
			GameData.Instance.isRestart = true;
			GameData.Instance.ResetGameData ();
			SingletonMonoBehaviour<Data.ReadDataWave>.Instance.Reload ();
			SpawnTower.Current.Reload ();
			SingletonMonoBehaviour<SpawnEnemy>.Instance.Reload ();

			SpawnBullet.Current.Reload ();
			SingletonMonoBehaviour<PoolFilled>.Instance.Reload ();
			SingletonMonoBehaviour<PoolBloodMsgController>.Instance.Reload ();
			SingletonMonoBehaviour<SpawnBulletExplosionController>.Instance.Reload ();
			SingletonMonoBehaviour<SpawnEnemyExplosionController>.Instance.Reload ();
			// Reload for endless
			SingletonMonoBehaviour<EndlessModeManager>.Instance.Reload ();
			SingletonMonoBehaviour<WeaponChooseController>.Instance.Reload ();
			SingletonMonoBehaviour<SpawnMine>.Instance.Reload ();
			SingletonMonoBehaviour<SpawnToxicSmoke>.Instance.Reload ();
			SingletonMonoBehaviour<WeaponChooseController>.Instance.Reload ();
			SingletonMonoBehaviour<SpecialWeaponsMananger>.Instance.Reload ();
			Middle.UserData.Instance.resetDataPlayVideo ();

			CanvasController.Instance.CheckStateGameplayVideo ();
			openUIRoot ();

			if (OnReloadEvent != null) {
				OnReloadEvent ();
			}
		}

		public void Reload ()
		{
			// Unlike StartReload, this reloads the whole scene rather than resetting in place.
			GameApplication.Instance.ReloadCurrentScene ();
		}

		public void ShowAfterReload ()
		{
			LineManager.Current.Reload ();

			CanvasController.Instance.Reload ();

			Init ();

			// GameData.isRestart stays true until ReloadDone runs.
			CustomInvoke (ReloadDone, 0.5f);
		}

		void ReloadDone ()
		{
			GameData.Instance.isRestart = false;
		}

		#endregion
	}
}
