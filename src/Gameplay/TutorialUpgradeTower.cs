/*
 * Guides the first tower upgrade on the first play of map 0 at battle level 1 through a chain of
 * one-shot handlers: tower added, then build finished, then upgrade. Each handler unsubscribes
 * itself and subscribes the next, so only the first tower built is followed. While the chain runs,
 * the weapon chooser is hidden. It is shown again when the upgrade happens, at the same moment
 * onPassed fires.
 */
using UnityEngine;
using GALDETRO.Core.Architecture;
using Middle;

namespace Gameplay
{
    public class TutorialUpgradeTower : MonoBehaviour 
    {
        [SerializeField] GameObject tutorialTapOnTower;

        [SerializeField] OrderedEventDispatcher onTutorialTapOnUpgradeButton = new OrderedEventDispatcher();
        [SerializeField] OrderedEventDispatcher onPassed = new OrderedEventDispatcher();
        bool shouldShowTutorial;
        public void Awake()
        {
            // The marker is hidden at start whether or not the tutorial applies; only
            // ShowTutorialTapToTower turns it on.
            tutorialTapOnTower.SetActive(false);
            shouldShowTutorial = ShouldShowTutorial();
            if (shouldShowTutorial)
            {
                GameData.Instance.OnTowerAdded += Instance_OnTowerAdded;
            }
            // The reload subscription is made even when the tutorial is skipped, which matches the
            // unconditional unsubscribe in OnDestroy.
            SingletonMonoBehaviour<GameplayManager>.Instance.OnReloadEvent += Instance_OnReloadEvent;
        }

        void OnDestroy()
        {
            SingletonMonoBehaviour<GameplayManager>.Instance.OnReloadEvent -= Instance_OnReloadEvent;
        }

        void Instance_OnReloadEvent()
        {
            tutorialTapOnTower.SetActive(false);
        }

        public void TryShowTutorialTapOnTower()
        {
            // Returns without changes on ineligible plays, so callers need not check eligibility
            // themselves.
            if (!shouldShowTutorial)
            {
                return;
            }

            tutorialTapOnTower.SetActive(false);
            onTutorialTapOnUpgradeButton.Dispatch();
        }

        void Instance_OnTowerAdded(TowerModel towerModel)
        {
            GameData.Instance.OnTowerAdded -= Instance_OnTowerAdded;
            // Subscribes on the new tower before its build completes, so the marker appears only
            // after the build finishes.
            towerModel.OnBuildFinished += TowerModel_OnBuildFinished;
            SingletonMonoBehaviour<CanvasController>.Instance.groupChooseController.SetChooseWeapon (false);
            SingletonMonoBehaviour<CanvasController>.Instance.groupChooseController.DoHide ();
        }
         
        void TowerModel_OnBuildFinished(TowerModel towerModel)
        {
            towerModel.OnBuildFinished -= TowerModel_OnBuildFinished;
            towerModel.OnUpgrade += TowerModel_OnUpgrade;
            ShowTutorialTapToTower(towerModel);
        }

        void TowerModel_OnUpgrade(TowerModel oldTower, TowerModel newTower)
        {
            // Unsubscribes from oldTower, the instance it subscribed to. newTower is never
            // followed, so later upgrades do not fire onPassed again.
            oldTower.OnUpgrade -= TowerModel_OnUpgrade;
            onPassed.Dispatch();
            SingletonMonoBehaviour<CanvasController>.Instance.groupChooseController.SetChooseWeapon (true);
            SingletonMonoBehaviour<CanvasController>.Instance.groupChooseController.DoShow ();
        }

        void ShowTutorialTapToTower(TowerModel towerModel)
        {
            tutorialTapOnTower.SetActive(true);
            // Moves the marker onto the tower's CachedPosition.
            tutorialTapOnTower.transform.position = towerModel.CachedPosition;
        }

        bool ShouldShowTutorial()
        {
            return (UserData.Instance.GetMapStatus (0) == MapStatus.ZeroStar) && (GameData.Instance.BattleLevel == BattleLevel.Normal) && (GameData.Instance.MapID == 0);
        }
    }
}
