/*
 * Reports stars gained during a match as the difference from a snapshot of the total star count.
 * The snapshot is taken in Awake. At game end, the component waits for the end-game popup's
 * OnSavedStars, sends the gain and retakes the snapshot. OnDestroy sends any gain made after that.
 */
using Middle;
using GALDETRO.Core;
using GALDETRO.Core.Architecture;
using UnityEngine;

namespace Gameplay
{
    public class QuestUpdaterGetStars : MonoBehaviour
    {
        private int startGameStarsCount;

        public void Awake()
        {
            // The snapshot must be taken before any stars from this match are saved.
            SaveCurrentStars();
            SingletonMonoBehaviour<GameplayManager>.Instance.OnEndGameEvent += Instance_OnEndGameEvent;
        }

        public void OnDestroy()
        {
            UpdateQuests();
            SingletonMonoBehaviour<GameplayManager>.Instance.OnEndGameEvent -= Instance_OnEndGameEvent;
        }

        private void Instance_OnEndGameEvent()
        {
            // Stars are only final once the popup saves them, so the report waits for that event.
            SingletonMonoBehaviour<CanvasController>.Instance.endGamePupupController.OnSavedStars += EndGamePupupController_OnSavedStars;
        }

        private void EndGamePupupController_OnSavedStars()
        {
            // The handler unsubscribes first, so each end-game event produces one report.
            SingletonMonoBehaviour<CanvasController>.Instance.endGamePupupController.OnSavedStars -= EndGamePupupController_OnSavedStars;
            UpdateQuests();
            // Retaking the snapshot stops OnDestroy from sending the same stars again. With 40 at
            // start and 43 saved, 3 are sent, and OnDestroy then finds 0.
            SaveCurrentStars();
        }

        private void SaveCurrentStars()
        {
            startGameStarsCount = MiddleDelivery.Instance.GetStarCount();
        }

        private void UpdateQuests()
        {
            int gotStars = MiddleDelivery.Instance.GetStarCount() - startGameStarsCount;
            // A zero or negative difference sends nothing.
            if (gotStars > 0)
            {
                ApplicationEntry.Instance.Service.QuestUpdater.UpdateCriterionValue(QuestCriterion.GetStars, -1, gotStars);
            }
        }
    }
}
