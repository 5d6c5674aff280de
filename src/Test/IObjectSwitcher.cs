/*
 * Base for test switchers that report a name and on/off state, apply a new state, and refresh
 * before use.
 */
using UnityEngine;

namespace Test
{
    public abstract class IObjectSwitcher : MonoBehaviour
    {
        public abstract bool CurrentState { get; }

        public abstract string DisplayName { get; }

        public abstract void SetState(bool isOn);

        public virtual void OnRefresh()
        {

        }
    }
}
