/*
 * A tower slot on the level setup screen. OnSelected takes a tower's icon and price label,
 * reparents them here, tweens them in and notifies the source button. Clicking a filled slot runs
 * Leave, which tweens both back, clears this slot's entry in towersIdSelected and destroys them
 * when done. CheckLock locks slots beyond the buyable count.
 */
using UnityEngine;
using DG.Tweening;
using Middle;

namespace WorldMap
{
	public class TowerSelectedButtonController : ButtonController 
	{
		[HideInInspector] public Transform towerIcon;
		[HideInInspector] public Transform towerPrice;
		[HideInInspector] public Transform towerParrent;
		/// <summary>
		/// Slot index, set by the group's Init. It is used to index towersIdSelected and to test
		/// the lock.
		/// </summary>
		public int id;
		public bool isFilled;
        	public UISprite attackAirIcon;
        
		bool isAttackAir;
        		[SerializeField] GameObject selectedImage;
        		[SerializeField] GameObject nonSelectedImage;
        	[SerializeField] GameObject lockImage;
		bool isLocked;
		float deltaTime = 0.2f;
		Vector3 iconLocalPos = new Vector3(0,20,0);
		Vector3 iconLocalScale = Vector3.one*0.7f;
		Vector3 priceLocalPos = new Vector3(0,-30,0);
		Vector3 priceLocalScale = Vector3.one;

		/// <summary>
		/// Stays -1 until a tower is chosen; RefreshPrice skips while it is negative.
		/// </summary>
		int towerId = -1;
		
		private void Start()
		{
			CheckLock();
		
		}

		public void OnEnable()
		{
			RefreshPrice();
		}
		
		public void OnSelected(int towerId, Transform towerIcon, Transform towerPrice, bool isAttackAir, Transform towerParrent)
		{
			this.towerIcon = towerIcon;
			this.towerPrice = towerPrice;
			this.towerParrent = towerParrent;
			this.isAttackAir = isAttackAir;
			this.towerId = towerId;
			
			Get();
		}
		
		public void OnSelectedComplete()
		{
			towerParrent.transform.GetComponent<SelectTowerButtonController>().OnMoveComplete();
			transform.DOKill();
			ButtonEffectOutIn();

			if (isAttackAir)
		    {
			     attackAirIcon.gameObject.SetActive(true);
		    }
            
			selectedImage.SetActive(true);
			nonSelectedImage.SetActive(false);
		}
		
		
		
		void ButtonEffectOutIn()
		{
			Sequence line = DOTween.Sequence();
			line.Append(transform.DOScale(1.2f, 0.1f));
			line.Append(transform.DOScale(1f, 0.1f));
		}
		
		void ButtonEffectInOut()
		{
			Sequence line = DOTween.Sequence();
			line.Append(transform.DOScale(0.8f, 0.1f));
			line.Append(transform.DOScale(1f, 0.1f));
		}
		
		public override void OnClick ()
		{
			base.OnClick();
			if (isFilled)
			{
				Leave();
			}
		}

		void Get()
		{
			// isFilled is set before the tweens run, so a click during the move already calls
			// Leave.
			isFilled = true;
			towerIcon.parent = transform;
			towerPrice.parent = transform;
			towerIcon.DOKill();
			towerPrice.DOKill();
			// Kills any air-icon tween; the icon itself is shown only once the move completes.
			attackAirIcon.DOKill();
			towerIcon.DOLocalMove(iconLocalPos, deltaTime);
			towerIcon.DOScale(iconLocalScale,deltaTime);
			towerPrice.DOScale(priceLocalScale,deltaTime);
			towerPrice.DOLocalMove(priceLocalPos, deltaTime).OnComplete(OnSelectedComplete);
		}
		
		public void Leave()
		{
			SingletonMonoBehaviour<UIRootController>.Instance.mapLevelPopupController.EnableStartButton(false);
			attackAirIcon.gameObject.SetActive(false);
			towerIcon.DOKill();
			towerPrice.DOKill();
			
			// The return takes 0.1 s, faster than the 0.2 s arrival, and only the price tween's
			// end fires the cleanup.
			towerIcon.transform.DOMove(towerParrent.transform.position, 0.1f);
			towerPrice.transform.DOMove(towerParrent.transform.position, 0.1f).OnComplete(OnMoveToParrentComplete);
			towerParrent.GetComponent<SelectTowerButtonController>().MoveBack();
			ButtonEffectInOut();

            			// Frees this slot's entry in the group list, using the same -1 unselected
            			// marker.
            			SingletonMonoBehaviour<MapLevelGroupManager>.Instance.towerSlectedGroupController.towersIdSelected[id] = -1;
		}
		
		void OnMoveToParrentComplete()
		{
			Destroy(towerIcon.gameObject);
			Destroy(towerPrice.gameObject);
			towerParrent.transform.GetComponent<SelectTowerButtonController>().OnReturnComplete();
			// Cleared only after the return tween, so GetTowerSlotToPush skips this slot until
			// then.
			isFilled = false;
			selectedImage.SetActive(false);
			nonSelectedImage.SetActive(true);
		}


		public void CheckLock()
		{
			// Slots with an id at or above NumberTowerCanBuy are locked; e.g. with 3 buyable, ids
			// 0–2 are open and 3 onward are locked.
			if (Config.Instance.NumberTowerCanBuy <= id)
			{
				isLocked = true;
			}
			else
			{
				isLocked = false;
			}

			DisplayLock();
		}


		void DisplayLock()
		{
			if (isLocked)
			{
				ViewLocked();
			}
			else

			{
				// Turns selected on, then overrides it with isFilled; ViewUnSelected then shows
				// the non-selected image only when the slot is empty.
				ViewSelected();
				selectedImage.SetActive(isFilled);
				ViewUnSelected();
			}
		}


		void ViewLocked()
		{
					lockImage.SetActive(true);
			selectedImage.SetActive(true);
			nonSelectedImage.SetActive(false);
		}


		void ViewSelected()
		{
					lockImage.SetActive(false);
			selectedImage.SetActive(true);
			nonSelectedImage.SetActive(false);
		}


		void ViewUnSelected()
		{
			if (!selectedImage.activeSelf)
			{
				nonSelectedImage.SetActive(true);
			}
		}


		void RefreshPrice()
		{
			// Nothing to refresh until OnSelected has supplied a tower id and price label.
			if(towerId < 0 || towerPrice == null) return;

			UILabel label = towerPrice.GetComponent<UILabel>();
			if(label == null) return;

			Parameter.Tower towerParam = Parameter.TowerParameter.Instance.GetTowerParameter(towerId, 0);
			label.text = towerParam.price.ToString();
		}
		
	}
}
