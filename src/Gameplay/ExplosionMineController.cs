/*
 * Mine explosion effect: Init moves it to the given position and starts it through the base Play.
 */
using UnityEngine;

namespace Gameplay
{
    public class ExplosionMineController : EffectsController
    {


        public ExplosionMineController()
        {
        }

        public void Init(Vector3 appearPos)
        {
            this.transform.position = appearPos;
            Play();
        }
    }
}
