/*
 * Holds the tower icon sprites, indexed by tower id, and exposes the most recently awakened
 * instance through the static Current property.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
	public class ListTowerIconController : MonoBehaviour
	{
		public List<Sprite> listIconSprite = new List<Sprite>();

		public static ListTowerIconController Current { get; set; }
		void Awake() {
			Current = this;
		}
	}
}
