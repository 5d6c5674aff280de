/*
 * Popup that offers a rewarded video during a battle, for extra money or extra lives. Each reward
 * can be taken once per battle: its button shows only while it has not been played, and once both
 * are used the HUD's video button hides. The battle is paused while the popup is open.
 */
using GALDETRO.Core.PlatformSpecific;
using Middle;
using UnityEngine;

namespace Gameplay
{
    public class GameplayVideoController : GameplayPopupController
    {
        [SerializeField] GameObject moneyButton;
        [SerializeField] GameObject lifeButton;

        /// <summary>Opens the popup with the rewards still available.</summary>
        public void Init()
        {
            Open();
            moneyButton.SetActive(!UserData.Instance.playedGameplayVideo_ForMoney);
            lifeButton.SetActive(!UserData.Instance.playedGameplayVideo_ForLife);
        }

        public override void Open()
        {
            base.Open();
            gameObject.SetActive(true);
            SingletonMonoBehaviour<GameplayManager>.Instance.PauseGame();
        }

        public override void Close()
        {
            base.Close();
            gameObject.SetActive(false);
            SingletonMonoBehaviour<GameplayManager>.Instance.UnPauseGame();
        }

        public void WatchForMoney()
        {
            Watch(true);
        }

        public void WatchForLife()
        {
            Watch(false);
        }

        void Watch(bool forMoney)
        {
            UserData.Instance.isPlayingVideoAds = true;
            PlatformSpecificServicesProvider.Services.Ad.ShowOfferVideo(completed =>
            {
                UserData.Instance.isPlayingVideoAds = false;
                if (completed && forMoney)
                {
                    UserData.Instance.playedGameplayVideo_ForMoney = true;
                    SingletonMonoBehaviour<GameplayManager>.Instance.GetGameplayVideoReward_Money();
                }
                else if (completed)
                {
                    UserData.Instance.playedGameplayVideo_ForLife = true;
                    SingletonMonoBehaviour<GameplayManager>.Instance.GetGameplayVideoReward_Life();
                }
                Close();
                SingletonMonoBehaviour<CanvasController>.Instance.CheckStateGameplayVideo();
            });
        }
    }
}
