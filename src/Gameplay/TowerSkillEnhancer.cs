/*
 * While enabled, dispatches an activation event every two seconds after a one-second delay,
 * choosing the hellfire event when the tower is using hellfire.
 */
using GALDETRO.Core.Architecture;
using UnityEngine;

namespace Gameplay
{
    public class TowerSkillEnhancer : TowerController
    {
        [SerializeField] private OrderedEventDispatcher onActivate = new OrderedEventDispatcher();
        [SerializeField] private OrderedEventDispatcher onActivateHellfire = new OrderedEventDispatcher();

        public override void OnAppear()
        {
            base.OnAppear();
        }

        public override void OnBuildFinished()
        {
            base.OnBuildFinished();
        }

        void OnEnable()
        {
            // InvokeRepeating finds the method by name, so renaming ActiveBuff breaks both this
            // call and the CancelInvoke in OnDisable.
            InvokeRepeating("ActiveBuff", 1, 2);
        }

        void ActiveBuff()
        {
            if (TowerModel.isUsingHellFire)
            {
                onActivateHellfire.Dispatch();
            }
            else
            {
                onActivate.Dispatch();
            }
        }

        void OnDisable()
        {
            CancelInvoke("ActiveBuff");
        }
    }
}
