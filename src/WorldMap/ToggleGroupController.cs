/*
 * A group of toggle members of which one is selected at a time, such as the wiki tabs, the wiki
 * item buttons or the difficulty buttons. When a member is selected, the group unselects all the
 * others. The members are set in the inspector, or collected from the objects under the group by
 * AddMember once they have been created.
 */
using System.Collections.Generic;
using UnityEngine;

public class ToggleGroupController : MonoBehaviour
{
    public List<ToggleMemberController> listMember = new List<ToggleMemberController>();

    public void SelectedMember(int index)
    {
        listMember[index].Selected();
    }

    /// <summary>
    /// Takes every member under this object as the group's members, inactive ones included.
    /// </summary>
    public void AddMember()
    {
        listMember = new List<ToggleMemberController>(GetComponentsInChildren<ToggleMemberController>(true));
    }

    public void UnSelectOthers(ToggleMemberController selected)
    {
        foreach (ToggleMemberController member in listMember)
        {
            if (member != selected)
            {
                member.UnSelected();
            }
        }
    }
}
