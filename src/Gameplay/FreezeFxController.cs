/*
 * Freeze effect whose DestroyEx returns it to the effect pool instead of destroying the object.
 */
using UnityEngine;

namespace Gameplay
{
    public class FreezeFxController : EffectsController
    {
        public FreezeFxController()
        {
        }

        public void DestroyEx()
        {
            ReturnToPool();
        }
    }
}
