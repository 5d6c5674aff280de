/*
 * Builds and shows the list of save slots. On Start it keeps the scene's slot as Id 0, clones it
 * once for each further slot reported by MiddleDelivery, and then hides the group. Open shows the
 * group and brings the slots in one after another; Close hides the group and every slot.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System.Collections;
using Middle;

namespace MainMenu 
{
	public class SlotGroupController : MonoBehaviour 
	{
		public	bool		isOpen;
		
		public static	SlotGroupController Current { get; set; }
		public SlotController slotController;
		List<SlotController> lstSlotController = new List<SlotController>();
		
		public void Awake () {
			Current = this;
		}
		
		int slotCount = 1;
		void Start () {
			SetInitSlot();
			// The group is deactivated only after the slots are built, so it stays hidden until
			// Open is called.
			gameObject.SetActive(false);	
		}
		
		public void Open()
		{
			isOpen = true;
			gameObject.SetActive(true);
			
			StartCoroutine(ShowSlots());
		}
		
		public void Close()
		{
			isOpen = false;
			gameObject.SetActive(false);
			
			foreach(SlotController controller in lstSlotController) 
			{
				controller.Close();
			}		
		}
		
		void SetInitSlot()
		{
			lstSlotController.Add(slotController);
			slotCount = MiddleDelivery.Instance.GetSlotCount();
			if(slotCount > 1)
			{
				// Clones receive Ids 1 to slotCount-1, while the template keeps Id 0. For example,
				// slotCount 3 gives Ids 0, 1 and 2; a count of 0 or 1 leaves only the template.
				for(int i=1; i<slotCount; i++)
				{
					GameObject go = Instantiate(slotController.gameObject);
					go.transform.parent = transform;
					// Each clone copies the template's scale, because changing the parent can
					// alter its local scale.
					go.transform.localScale = slotController.transform.localScale;
					go.GetComponent<SlotController>().Id = i;
					lstSlotController.Add(go.GetComponent<SlotController>());
				}	
			}
		}


		/// <summary>
		/// Each slot opens 0.2 s after the previous one; with three slots they start at 0, 0.2 and
		/// 0.4 s.
		/// </summary>
		IEnumerator ShowSlots()
		{
			for(int i=0; i<lstSlotController.Count; i++)
			{
				lstSlotController[i].Open();
				yield return new WaitForSeconds(0.2f);
			}
		}
	}
}
