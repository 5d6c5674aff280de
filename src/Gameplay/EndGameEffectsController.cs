/*
 * Plays one or two randomly chosen end-of-game animations at random places and angles.
 * RandomEffect only sets the started flag.
 */
using UnityEngine;
namespace Gameplay
{
    public class EndGameEffectsController : MonoBehaviour
    {
        public GameObject[] listEffects;

        bool started;

        float countTime, timeDelay = 1.5f;


        public EndGameEffectsController()
        {
        }

        public void Update()
        {
        }

        public void RandomEffect()
        {
            started = true;
        }

        void GetEffects()
        {
            // Float Random.Range includes both ends, so PlayEffect is called after 1 to 4 seconds.
            Invoke("PlayEffect", Random.Range(1f, 4f));
        }

        void PlayEffect()
        {
            // The integer range excludes 3, giving 1 or 2 effects, and the same object can be
            // picked twice.
            int effectCount = Random.Range(1, 3);

            for (int i = 0; i < effectCount; i++)
            {
                GameObject obj = listEffects[Random.Range(0, listEffects.Length)];
                obj.transform.localScale = Vector3.one;
                // Local x runs from -300 to 300 and y from -100 to 300, with a random z rotation.
                obj.transform.localPosition = new Vector3(Random.Range(-300f, 300f), Random.Range(-100f, 300f), 0);
                obj.transform.eulerAngles = new Vector3(0, 0, Random.Range(0f, 360f));

                obj.GetComponent<UnityAnimation>().Stop();
                obj.GetComponent<UnityAnimation>().Play();
            }
        }
    }

}
