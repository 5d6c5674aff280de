/*
 * Exposes the most recently awakened canvas controller through a static property.
 */
using UnityEngine;

namespace WorldMap
{
	public class CanvasController : MonoBehaviour
	{
		public static CanvasController Current { get; set; }
		
		private void Awake()
		{
			Current = this;
		}
	}
}
