/*
 * Fills the new-enemy popup from an enemy's parameters and then raises onShow, whose listeners are
 * set in the inspector. Show saves Time.timeScale so that RestoreSavedTimeScale can later put the
 * earlier value back.
 */
using Parameter;
using GALDETRO.Core.Architecture;
using GALDETRO.Core.HelperComponent;
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
	public class NewEnemyInformationPopup : MonoBehaviour
	{
		[SerializeField] private Transform popupBorder;

		[SerializeField] private Image imagePanel;
		[SerializeField] private Sprite spriteBossPanel;
		[SerializeField] private Sprite spriteNormalEnemyPanel;
		
		[Space]
		[SerializeField] private Image imageAvatar;
		[SerializeField] private ContentRatioSizeFitter avatarFitter;
	    
		[SerializeField] private Text textName;
	    
		[Space]
		[SerializeField] private Text textDescription;
	    
		[SerializeField] [Multiline] private string descriptionFormat;

		[Header("Event")]
		[SerializeField] private OrderedEventDispatcher onShow = new OrderedEventDispatcher();

		private float savedTimeScale = 1f;

		public void Show(Vector3 startPosition, Sprite avatar, Enemy enemyParameter)
	    {
	        savedTimeScale = Time.timeScale;
	        
			imagePanel.sprite = enemyParameter.isBoss ? spriteBossPanel : spriteNormalEnemyPanel;

	        popupBorder.position = startPosition;

	        imageAvatar.sprite = avatar;
	        // SetSize runs after the sprite is assigned, so it works with the new avatar.
	        avatarFitter.SetSize();

	        textName.text = enemyParameter.name;
	        // descriptionFormat takes {0} as the description and {1} as the skill text; for
	        // example, "{0} - {1}" joins the two on one line.
	        textDescription.text = string.Format(descriptionFormat, enemyParameter.decription, enemyParameter.skillDescription);
	        
	        onShow.Dispatch();
	    }

	    public void RestoreSavedTimeScale()
	    {
	        Time.timeScale = savedTimeScale;
	    }
	}
}
