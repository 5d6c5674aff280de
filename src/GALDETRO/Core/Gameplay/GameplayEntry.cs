/*
 * Tells static listeners about this component's lifetime: Loaded fires in Awake and Unloaded in
 * OnDestroy, each only when it has subscribers.
 */
using System;
using UnityEngine;

namespace GALDETRO.Core.Gameplay
{
	public class GameplayEntry : MonoBehaviour
	{
		public static event Action Loaded;
		public static event Action Unloaded;

		public void Awake()
		{
			if (Loaded != null)
			{
				Loaded();
			}
		}

		public void OnDestroy()
		{
			if (Unloaded != null)
			{
				Unloaded();
			}
		}
	}
}
