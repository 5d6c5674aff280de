/*
 * Turns a single target on or off for testing: a GameObject through its active flag, or a
 * Behaviour through its enabled flag.
 */
using UnityEngine;

namespace Test
{
    public class ObjectSwitcher : IObjectSwitcher
    {
        [SerializeField]
        private Object targetObect;

        [SerializeField]
        private string displayName;

        public override bool CurrentState
        {
            get
            {
                // activeSelf reads the object's own flag, so a child of an inactive parent still
                // reports true.
                if (TargetObect is GameObject)
                    return (TargetObect as GameObject).activeSelf;

                if (TargetObect is Behaviour)
                    return (TargetObect as Behaviour).enabled;

                // Any other kind of target, and a missing one, reports true because neither type
                // test matches.
                return true;
            }
        }

        public override string DisplayName
        {
            get { return displayName; }
        }

        public Object TargetObect
        {
            get { return targetObect; }
            set { targetObect = value; }
        }

        [System.Obsolete]
        public void Switch()
        {
            if (TargetObect is GameObject)
            {
                GameObject targetGameObject = TargetObect as GameObject;
                targetGameObject.SetActive(!targetGameObject.activeSelf);
            }
            else if (TargetObect is Behaviour)
            {
                Behaviour behaviour = TargetObect as Behaviour;
                behaviour.enabled = !behaviour.enabled;
            }
            else
            {
                return;
            }
        }

        public override void SetState(bool isOn)
        {
            // Other target types, and a missing target, are left unchanged.
            if (TargetObect is GameObject)
            {
                GameObject targetGameObject = TargetObect as GameObject;
                targetGameObject.SetActive(isOn);
            }
            else if (TargetObect is Behaviour)
            {
                Behaviour behaviour = TargetObect as Behaviour;
                behaviour.enabled = isOn;
            }
            else
            {
                return;
            }
        }

        private void GetDisplayName()
        {
            this.displayName = TargetObect.name;
        }

        /// <summary>
        /// Runs when the component is added or reset in the editor, defaulting the target to this
        /// GameObject and the display name to its name.
        /// </summary>
        public void Reset()
        {
            TargetObect = gameObject;
            displayName = gameObject.name;
        }
    }
}
