/*
 * Serializable settings that narrow where a quest applies: a single-game flag and a character id,
 * which defaults to -1.
 */
using UnityEngine;
using System;

namespace GALDETRO.Core
{
	[Serializable]
	public class QuestContext
	{
		[SerializeField]
		private bool singleGame;

		[SerializeField]
		private int characterId = -1;

		public int CharacterId
		{
			get { return characterId; }
		}

		public bool SingleGame
		{
			get { return singleGame; }
		}
	}
}
