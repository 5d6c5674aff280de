/*
 * Collects every direct child of this object as a gate, in hierarchy order, once in Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using MyCustom;

namespace Gameplay
{
	public class MapGateController : CustomMonoBehaviour
	{
		[System.NonSerialized]
		public List<GameObject> gates;

	    public void Awake()
	    {
	        gates = new List<GameObject>();
	        foreach (Transform child in transform)
	        {
	            gates.Add(child.gameObject);
	        }
	    }
	}
}
