/*
 * Wiki popup that activates its GameObject after base Open and deactivates it after base Close.
 */
using UnityEngine;

namespace WorldMap
{
	public class WikiPopupController : NGUIPopupController
	{
		public WikiPopupController()
		{

		}
		public override void Close()
		{
			base.Close();
			gameObject.SetActive(false);
		}
		public override void Open()
		{
			base.Open();
			gameObject.SetActive(true);
		}

	}
}
