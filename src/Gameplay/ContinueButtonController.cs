/*
 * Continue button that resets battle data, writes data back for the world map, loads the worldmap
 * scene and plays the click sound.
 */
using UnityEngine;
using Gameplay;

namespace Gameplay
{
    public class ContinueButtonController : ButtonController
    {
        public override void OnClick()
        {
            base.OnClick();

            GameData.Instance.ResetGameData();
            Data.ReadWriteData.Instance.WriteDataBackToWMap();
            SingletonMonoBehaviour<GameplayManager>.Instance.LoadScene("worldmap");
            SingletonMonoBehaviour<UISoundManager>.Instance.PlayClick();

         
        }
    }
}
