/*
 * Switches rain and spit on and off on a random cycle: the first shower starts after a delay of 30
 * to 159, lasts 60 to 219, and the next one starts 60 to 149 after it ends.
 */
using UnityEngine;
using MyCustom;

namespace Gameplay
{
	public class MapRainController : CustomMonoBehaviour
	{
		public GameObject rain;
		public GameObject spit;

		void Start()
		{
	        DisableRain();
			int value = Random.Range(30, 160);
			CustomInvoke(RainScript, value);
		}

		void RainScript()
		{
	        EnableRain();
			int value = Random.Range(60, 220);
			CustomInvoke(DisableRain, value);

			value += Random.Range(60, 150);
			CustomInvoke(RainScript, value);
		}

		void EnableRain()
		{
			rain.SetActive(true);
			spit.SetActive(true);
		}

		void DisableRain()
		{
			rain.SetActive(false);
	        spit.SetActive(false);
		}

	}
}
