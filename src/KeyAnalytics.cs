using UnityEngine;

/// <summary>
/// Holds fixed strings used as analytics names. The prefixes group them: VIEW_ for screen views,
/// ACTI_ for actions, CATA_ for categories, LABE_ for labels, and KEY_ and VAL_ for a key with its
/// values. The fields are static but not const or readonly, so any code could change them at
/// runtime.
/// </summary>
public class KeyAnalytics {

	// -- ViewHit
	public static string VIEW_MAIN_MENU = "Main Menu";
	/// <summary>
	/// Screen-view names for the main menu, the world map and gameplay.
	/// </summary>
	public static string VIEW_WORLD_MAP = "World Map";
	public static string VIEW_GAMEPLAY = "Gameplay";
	
	// -- Change Swap
	public static string ACTI_CHANGE = "Change Value";
	
	// -- Click
	public static string ACTI_CLICK_BUTTON = "Click Button";

	// Main Menu
	public static string CATA_MENU_BUTTON = "Main Menu Button";
	/// <summary>
	/// Labels for the main-menu buttons, used with the CATA_MENU_BUTTON category.
	/// </summary>
	public static string LABE_PLAY_BUTTON = "Button Play";
	public static string LABE_FACEBOOK_BUTTON = "Button Facebook";
	public static string LABE_RATE_BUTTON = "Button RATE";
	
	public static string LABE_RESTORE_BUTTON = "Button Restore";
	public static string LABE_CREDIT_BUTTON = "Button Credit";
	
	// World Map
	public static string CATA_WMAP_BUTTON = "World Map Button";
	/// <summary>
	/// Labels for the world-map buttons, used with CATA_WMAP_BUTTON.
	/// </summary>
	public static string LABE_BACK_BUTTON = "Button Back";
	public static string LABE_SHOP_BUTTON = "Button Shop";
	public static string LABE_SETTING_BUTTON = "Button Setting";
	public static string LABE_SELECT_MAP_BUTTON = "Button Select Map";
	
	// --setting --
	public static string CATA_SOUND = "World Map Sound";
	public static string CATA_MUSIC = "World Map Music";
	public static string CATA_VIBRATE = "World Map Vibrate";

	public static string LABE_SOUND_ON = "Sound On";
	public static string LABE_SOUND_OFF = "Sound Off";
	
	public static string LABE_MUSIC_ON = "Music On";
	public static string LABE_MUSIC_OFF = "Music Off";
	
	public static string LABE_VIBRATE_ON = "Vibrate On";
	public static string LABE_VIBRATE_OFF = "Vibrate Off";
	// -----

	// -- Select map
	public static string CATA_MAP_LEVEL = "Select Map And Level";
	/// <summary>
	/// KEY_MAP_LEVEL pairs with one of the three difficulty values below it.
	/// </summary>
	public static string ACTI_START_GAME = "Start Game";
	public static string LABE_MAP_SELECTED = "Map Seclected";
	public static string KEY_MAP_LEVEL = "Map Level";
	public static string VAL_LEVEL_NORMAL = "Level Normal";
	public static string VAL_LEVEL_HARD = "Level Hard";
	public static string VAL_LEVEL_NIGHTMARE = "Level Nightmare";
	
	// -- Game play
	public static string CATA_GAMEPLAY = "GamePlay";
	/// <summary>
	/// Gameplay actions, used under the CATA_GAMEPLAY category.
	/// </summary>
	public static string ACTI_PAUSE_GAME = "Pause";

	public static string ACTI_NEXT_WAVE = "Next Wave";
	public static string ACTI_OPEN_SETTING = "Open Setting";
	public static string ACTI_QUIT_GAME = "Quit Game";
	public static string ACTI_RESUME = "Resume Game";
	public static string ACTI_RESTART = "Restart Game";
	/// <summary>
	/// Yes and No labels for the answer to a confirmation.
	/// </summary>
	public static string LABE_COMFIRM_YES = "Yes";
	public static string LABE_COMFIRM_NO = "No";


	public static string ACTI_BUY_TOWER = "Buy Tower";
	public static string ACTI_UPGRADE_TOWER = "Upgrade Tower";
	public static string ACTI_SELL_TOWER = "Sell Tower";

	public static string ACTI_CHANGE_SPEED = "Game Speed";
	/// <summary>
	/// Speed labels that go with the ACTI_CHANGE_SPEED action.
	/// </summary>
	public static string LABE_SPEED_X1 = "X1";
	public static string LABE_SPEED_X2 = "X2";
}
