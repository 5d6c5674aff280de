/*
 * Drives a developer panel: it gathers every switcher in the scene, lists their names in a
 * dropdown, and mirrors the selected one's state in a toggle. OnSelected reads the dropdown value
 * and OnStateChanged the toggle value; Refresh must run first so the switcher array exists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Test
{
    public class ObjectSwitcherManager : MonoBehaviour
    {
        #region Editor
        [SerializeField]
        private Dropdown switcherDropdown;
        [SerializeField]
        private Toggle stateToggle;
        #endregion

        private IObjectSwitcher[] switchers;
        private IObjectSwitcher currentSwitcher;

        public void Awake()
        {
            this.Refresh();
        }

        public void OnSelected()
        {
            // Options are built in array order, so the dropdown value is also the index into
            // switchers.
            this.SetCurrentSwitcher(this.switchers[this.switcherDropdown.value]);
        }

        public void OnStateChanged()
        {
            if (this.currentSwitcher != null)
            {
                this.currentSwitcher.SetState(this.stateToggle.isOn);
            }
        }

        public void Refresh()
        {
            this.GetSwitchers();
            this.SetDropDownContent();
            this.switcherDropdown.RefreshShownValue();
            if (this.switchers.Length > 0)
            {
                this.SetCurrentSwitcher(this.switchers[this.switcherDropdown.value]);
            }
        }

        private void SetCurrentSwitcher(IObjectSwitcher switcher)
        {
            // The switcher is stored before the toggle is set, so if setting isOn raises a
            // callback that reaches OnStateChanged, it already targets the new switcher.
            this.currentSwitcher = switcher;
            if (switcher != null)
            {
                this.stateToggle.isOn = switcher.CurrentState;
            }
        }

        private void SetDropDownContent()
        {
            List<Dropdown.OptionData> options = new List<Dropdown.OptionData>();
            for (int i = 0; i < this.switchers.Length; i++)
            {
                options.Add(new Dropdown.OptionData(this.switchers[i].DisplayName));
            }
            this.switcherDropdown.options = options;
        }

        private void GetSwitchers()
        {
            this.switchers = FindObjectsOfType<IObjectSwitcher>();
            foreach (var switcher in this.switchers)
            {
                switcher.OnRefresh();
            }
        }
    }
}
