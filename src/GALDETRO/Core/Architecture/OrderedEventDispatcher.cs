/*
 * An event a component raises with Dispatch. Its listeners run one after another in the order they
 * were added.
 */
using System;
using UnityEngine.Events;

namespace GALDETRO.Core.Architecture
{
    [Serializable]
    public class OrderedEventDispatcher : UnityEvent
    {
        public void Dispatch()
        {
            Invoke();
        }
    }
}
