/*
 * Restarting the battle resets the shared game data before the current scene is reloaded, then
 * closes the end-game popup and starts the gameplay background music again.
 */
namespace Gameplay.Endgame
{
    public class RestartButtonController : ButtonController {

        public override void OnClick()
        {
            base.OnClick();
            GameData.Instance.ResetGameData();
            GameApplication.Instance.ReloadCurrentScene();
            SingletonMonoBehaviour<CanvasController>.Instance.endGamePupupController.Close();
            SingletonMonoBehaviour<GameplayBackgroundMusic>.Instance.PlayMusicBackground();
        }
    }
}
