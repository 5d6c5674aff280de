/*
 * Keeps the enabled state of the child NGUI buttons equal to the state of the parent button on the
 * same object. Awake copies the state once, and Update then polls the parent each frame and copies
 * it again only when it has changed. The editor Reset fills both references, so they are stored
 * with the object rather than looked up at runtime.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.HelperComponent
{
    [RequireComponent(typeof(UIButton))]
    public class NGUIButtonChildrenDisabler : MonoBehaviour
    {
        [SerializeField] [HideInInspector] private UIButton parentButton;

        /// <summary>
        /// This is the last parent state seen; comparing against it stops the children from being
        /// rewritten every frame.
        /// </summary>
        private bool lastParentState;
        
        [SerializeField]
        private List<UIButton> childButtons = new List<UIButton>();

        #region Unity
        
        public void Awake()
        {
            Synchronize();
            lastParentState = parentButton.isEnabled;
        }

        public void Update()
        {
            if (lastParentState != parentButton.isEnabled)
            {
                lastParentState = parentButton.isEnabled;
                Synchronize();
            }
        }

        public void Reset()
        {
            parentButton = GetComponent<UIButton>();
            childButtons = new List<UIButton>(GetComponentsInChildren<UIButton>(true));
            // GetComponentsInChildren also returns this object's own UIButton, so it is removed to
            // keep the parent out of its own child list.
            childButtons.Remove(parentButton);
        }
        
        #endregion

        #region SelfMethod
        
        private void Synchronize()
        {
            if (parentButton.isEnabled)
            {
                EnableChildren();
            }
            else
            {
                DisableChildren();
            }
        }

        private void DisableChildren()
        {
            foreach(var childButton in childButtons)
            {
                childButton.isEnabled = false;
            }
        }

        private void EnableChildren()
        {
            foreach(var childButton in childButtons)
            {
                childButton.isEnabled = true;
            }
        }
        
        #endregion
    }
}
