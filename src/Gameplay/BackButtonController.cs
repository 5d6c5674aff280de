using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Button that, after the base click behaviour, loads the main menu scene through the game
    /// application's loading coroutine.
    /// </summary>
    public class BackButtonController : ButtonController
    {
        public override void OnClick()
        {
            base.OnClick();
            StartCoroutine(GameApplication.Instance.IELoadScene(GameApplication.MainMenuSceneName));
        }
    }
}
