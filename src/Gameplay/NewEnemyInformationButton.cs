/*
 * Each card opens the shared new-enemy popup at its own start point with the parameters fetched
 * for EnemyId. It can also hide itself through the manager, which keeps the shown-card count
 * right. The manager assigns EnemyId and the popup.
 */
using Parameter;
using UnityEngine;

namespace Gameplay
{
    public class NewEnemyInformationButton : MonoBehaviour
    {
        [SerializeField] private Sprite enemyAvatar;
        [SerializeField] private Transform popupStartPosition;
        public int EnemyId { get; set; }
        public NewEnemyInformationPopup NewEnemyInformationPopup { get; set; }

        public void ShowPopup()
        {
            var enemyParameter = EnemyParameterManager.Instance.GetEnemyParameter(EnemyId, 0);

            NewEnemyInformationPopup.Show(popupStartPosition.position, enemyAvatar, enemyParameter);
        }

    	public void HideCard()
    	{
            NewEnemyInformationUIManager.Instance.DeactivateButton(EnemyId);
    	}
    }
}
