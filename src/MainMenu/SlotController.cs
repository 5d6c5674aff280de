/*
 * One save-slot card in the slot menu. Whether the slot is used is stored in PlayerPrefs under a
 * key with the slot Id appended. Each time the card is enabled it redraws itself as either a used
 * slot (load message, delete button, star count) or an empty one. Choosing a slot marks it used,
 * reads its data and starts loading the world map. Deleting goes through a confirmation group that
 * clears the used flag and resets the slot's data. Open scales the card in with a bounce, and
 * Close snaps its scale to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Middle;
using Data;

namespace MainMenu 
{
	public class SlotController : MonoBehaviour {
		
		[SerializeField]
		Button deleteButton;
		[SerializeField]
		Text slotName;
		[SerializeField]
		Text slotMessageTop;
		[SerializeField]
		Image chooseImageActive;
		[SerializeField]
		Image chooseImageDeactive;
		[SerializeField]
		Text slotMessageBottom;
		[SerializeField]
		GameObject starGroup;
		[SerializeField]
		Text slotStarsCount;
		
		[SerializeField]
		GameObject groupNomal;
		[SerializeField]
		GameObject groupDelete;
		
		const string strSlotMessageTopUsed	= "Load your game"; 
		const string strSlotMessageTopStart = "This slot is empty";
		const string strSlotMessageBottom 	= "Start the game and save";

		const string KEY_IS_USED_SLOT = "IS_USED_SLOT";
		
		private bool isUsed;
		/// <summary>
		/// The getter reads PlayerPrefs again on every access, so the field is only a cache. For
		/// example, Id 2 uses the key IS_USED_SLOT2.
		/// </summary>
		public 	bool IsUsed { 
			get { 
				isUsed = PlayerPrefs.GetInt(KEY_IS_USED_SLOT+Id, 0) == 1 ? true : false;
				return isUsed;
			} 
			set {
				isUsed = value;
				PlayerPrefs.SetInt(KEY_IS_USED_SLOT+Id, isUsed ? 1 :0);
			}
		}

		int starCount;
		int starsTotal;
		public int Id { get; set; }

		void Start () {
			SetStar();
			Close();
		}

		/// <summary>
		/// Reads the slot's data to get its star count. The total assumes 5 stars per map, so 3
		/// maps give "x/15".
		/// </summary>
		void SetStar()
		{
			// Reading loads the data into shared state, so whichever slot read last is the one
			// loaded. This is why choosing a slot reads its data again.
			ReadWriteData.Instance.ReadSlotData(Id);
			starCount 	= MiddleDelivery.Instance.GetStarCount();
			starsTotal 	= 5 * Config.Instance.MapCount;
			slotStarsCount.text = starCount + "/" + starsTotal;
		}

		public void ShowInfo()
		{
			ShowGeneric();
			if(IsUsed)
			{
				ShowWhenUsed();
			}else{
				ShowWhenStart();
			}
		}

		public void Open () 
		{
			// Example: the card grows from 0 to 1.1 over 0.5 s, then settles from 1.1 to 1 over
			// 0.25 s, starting after the first 0.5 s.
			float time = 0.5f;
			transform.localScale = Vector3.zero;
			transform.DOScale(Vector3.one*1.1f, time).SetEase(Ease.InOutBack);
			transform.DOScale(Vector3.one, 0.5f*time).SetEase(Ease.InBack).SetDelay(time);
		}

		public void Close()
		{
			// Kills running scale tweens, so a pending Open tween cannot scale the card back up
			// after it is hidden.
			transform.DOKill();
			transform.localScale = Vector3.zero;
		}

		public void OnClickButtonChoose()
		{
			if(!IsUsed)
			{
				IsUsed = true;
			}
			// The scene-load coroutine starts first, and this slot's data is then read during the
			// same call.
			StartCoroutine(GameApplication.Instance.IELoadScene("worldmap"));
			ReadWriteData.Instance.ReadSlotData(Id);
			SingletonMonoBehaviour<UISoundManager>.Instance.PlayClick();
		}
		
		void ShowGeneric()
		{
			// Id counts from 0 but is shown counting from 1, so Id 0 is displayed as "Slot 1".
			slotName.text = "Slot " + (Id + 1);
			groupDelete.SetActive(false);
			groupNomal.SetActive(true);
		}

		void ShowWhenUsed()
		{
			deleteButton.gameObject.SetActive(true);
			slotMessageTop.text = strSlotMessageTopUsed;
			chooseImageActive.gameObject.SetActive(true);
			chooseImageDeactive.gameObject.SetActive(false);
			starGroup.SetActive(true);
			slotMessageBottom.gameObject.SetActive(false);
		}

		void ShowWhenStart()
		{
			deleteButton.gameObject.SetActive(false);
			slotMessageTop.text = strSlotMessageTopStart;
			chooseImageActive.gameObject.SetActive(false);
			chooseImageDeactive.gameObject.SetActive(true);
			starGroup.SetActive(false);
			slotMessageBottom.gameObject.SetActive(true);
			slotMessageBottom.text = strSlotMessageBottom;
		}

		public void OnEnable()
		{
			ShowInfo();
		}

		/// <summary>
		/// Only shows the confirmation group; nothing is deleted until YesDeleteSlot runs.
		/// </summary>
		public void DeleteSlot()
		{
			deleteButton.gameObject.SetActive(false);
			groupDelete.SetActive(true);
			groupNomal.SetActive(false);
		}

		public void YesDeleteSlot()
		{
			// The flag is cleared before redrawing, so ShowInfo draws the card as empty, and the
			// stored slot data is reset afterwards.
			IsUsed = false;
			ShowInfo();
			DeleteData();
		}

		public void NoDeleteSlot()
		{
			ShowInfo();
		}
		
		void DeleteData()
		{
			ReadWriteData.Instance.ResetSlotData(Id);
		}
	}
}
