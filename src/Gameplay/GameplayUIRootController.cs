/*
 * Shows the in-game tutorial popup once, only on the first battle level of the first map, after a
 * delay set in the inspector. The popup object is built from a prefab on first use.
 */
using UnityEngine;

namespace Gameplay
{
	public class GameplayUIRootController : SingletonMonoBehaviour<GameplayUIRootController>
	{

		[SerializeField] GameObject gameplayTutorial;

		GameplayTutorialPopupController _gameplayTutorialPopupController = null;
		/// <summary>
		/// On first access this instantiates the prefab under this root and resets its local scale,
		/// because reparenting keeps world scale.
		/// </summary>
		GameplayTutorialPopupController gameplayTutorialPopupController
		{
			get
			{
				if(_gameplayTutorialPopupController == null)
				{
					GameObject tut = Instantiate(gameplayTutorial);
					tut.transform.parent = transform;
					tut.transform.localScale = Vector3.one;
					_gameplayTutorialPopupController = tut.GetComponent<GameplayTutorialPopupController>();
				}
				return _gameplayTutorialPopupController;
			}
			set
			{
				_gameplayTutorialPopupController = value;
			}
		}
		
		[SerializeField] float delayTimeOpenTutorial;
		public bool isOpened;

		public void openPanelTutWithCondidion()
		{
			if(CheckConditionOpenTutorial())
			{
				CustomInvoke(OpenTutorialPanel, delayTimeOpenTutorial);
			}
		}

		public bool CheckConditionOpenTutorial()
		{
			// True only when both IDs are 0 and the popup has not been shown yet.
			return GameData.Instance.MapID == 0 && GameData.Instance.BattleLevel == 0 && !isOpened;
		}


	
		public void OpenTutorialPanel()
		{
			gameplayTutorialPopupController.Open();
			isOpened = true;
		}


	}
}
