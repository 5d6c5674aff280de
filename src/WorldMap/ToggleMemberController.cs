/*
 * One member of the nearest ToggleGroupController above it. Selected first unselects the group's
 * other members, then tells every IToggle on this object that it is selected; UnSelected tells them
 * that it is not.
 */
using UnityEngine;

public class ToggleMemberController : MonoBehaviour
{
    public void Selected()
    {
        GetComponentInParent<ToggleGroupController>().UnSelectOthers(this);
        foreach (IToggle toggle in GetComponents<IToggle>())
        {
            toggle.Selected();
        }
    }

    public void UnSelected()
    {
        foreach (IToggle toggle in GetComponents<IToggle>())
        {
            toggle.UnSelected();
        }
    }
}
