/*
 * Fills a weapon info panel's thumbnail, name and description from the values passed in, storing
 * nothing beyond the widgets.
 */
using UnityEngine;

namespace WorldMap
{
	public class WeaponInfomationController : MonoBehaviour
	{
		[SerializeField] private UISprite thumbnailSprite;
		[SerializeField] private UILabel descriptionLabel;
		[SerializeField] UILabel weaponNameLable;
		
		
		
		public void SetValue (string thumbnailSpriteName, string name, string description)
		{
			thumbnailSprite.spriteName = thumbnailSpriteName;
			weaponNameLable.text = name;
			descriptionLabel.text = description;
		}
	}
}
