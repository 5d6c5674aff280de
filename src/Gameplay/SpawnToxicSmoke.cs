/*
 * Pools toxic smoke objects. GetToxicSmoke reuses the most recently returned instance or
 * instantiates a new one under this object, and records it as in use. PushToxicSmoke, called from
 * ToxicSmokeController.ReturnPool, parks returned smoke at a fixed position instead of destroying
 * it. Reload returns every tracked instance and empties the in-use list.
 */
using System.Collections.Generic;
using UnityEngine;


namespace Gameplay
{
    public class SpawnToxicSmoke : SingletonMonoBehaviour<SpawnToxicSmoke>
    {
        [SerializeField]
        private ToxicSmokeController tsPrefabs;

        private List<ToxicSmokeController> tsPooling = new List<ToxicSmokeController>();
        private List<ToxicSmokeController> tsUsing = new List<ToxicSmokeController>();
        private Vector3 poolPosition = new Vector3(10, 10, 10);

        public ToxicSmokeController GetToxicSmoke()
        {
            ToxicSmokeController toxicSmoke = null;

            if (tsPooling.Count > 0)
            {
                // Taking the last element makes the pool last-in, first-out.
                toxicSmoke = tsPooling[tsPooling.Count - 1];
                tsPooling.Remove(toxicSmoke);
            }
            else
            {
                toxicSmoke = Instantiate(tsPrefabs);
                toxicSmoke.gameObject.transform.SetParent(this.transform);
            }

            if (!tsUsing.Contains(toxicSmoke))
            {
                tsUsing.Add(toxicSmoke);
            }

            return toxicSmoke;
        }

        public void PushToxicSmoke(ToxicSmokeController tsPushing)
        {
            if (!tsPooling.Contains(tsPushing))
            {
                tsPooling.Add(tsPushing);
            }

            tsPushing.transform.position = poolPosition;
        }

        public void Reload()
        {
            // Active smoke still has a timed return pending, so it is cancelled before the forced
            // return; the Contains check in PushToxicSmoke keeps an already pooled instance from
            // being added twice.
            foreach (ToxicSmokeController t in tsUsing)
            {
                if (t.gameObject.activeSelf)
                {
                    t.CancelAutoReturnPool();
                }
                t.ReturnPool();
            }
            tsUsing.Clear();
        }
    }
}
