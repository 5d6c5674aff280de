/*
 * One member of the nearest ToggleGroupController above it. Selected first unselects the group's
 * other members, then tells every IToggle on this object that it is selected and runs the methods
 * wired to onSelected in the editor (the difficulty buttons set the level and move the slider
 * there); UnSelected tells the IToggles that it is not.
 */
using System.Collections.Generic;
using UnityEngine;

public class ToggleMemberController : MonoBehaviour
{
    public List<EventDelegate> onSelected = new List<EventDelegate>();

    public void Selected()
    {
        GetComponentInParent<ToggleGroupController>().UnSelectOthers(this);
        foreach (IToggle toggle in GetComponents<IToggle>())
        {
            toggle.Selected();
        }
        EventDelegate.Execute(onSelected);
    }

    public void UnSelected()
    {
        foreach (IToggle toggle in GetComponents<IToggle>())
        {
            toggle.UnSelected();
        }
    }
}
