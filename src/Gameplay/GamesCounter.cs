/*
 * Subscribes in Awake and adds one to Config.GamesCount each time GameplayManager raises its
 * end-of-game event.
 */
using UnityEngine;
using Gameplay;

namespace Gameplay
{
	public class GamesCounter : MonoBehaviour
	{

		// Use this for initialization
		public void Awake ()
		{
			SingletonMonoBehaviour<GameplayManager>.Instance.OnEndGameEvent += Instance_OnEndGameEvent;
		}

		void Instance_OnEndGameEvent ()
		{
			Middle.Config.Instance.GamesCount++;
		}
	}
}
