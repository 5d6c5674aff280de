/*
 * Manages the list of special-weapon buttons. It reloads their lock state as a group and, when one
 * is selected, asks that button to centre itself in the scroll view. Awake records the scroll
 * view's start position and a point mirrored across it from the last member.
 */
using UnityEngine;
using DG.Tweening;

namespace WorldMap
{
    public class SelectSkillGroupController : GroupController
    {
        public UIScrollView scrollView;

        Vector3 startScrollViewPos;

        Vector3 viewLastMemberPos;

        void Awake()
        {
            startScrollViewPos = scrollView.transform.position;
            // Mirrors the last member's vertical offset above the start position; with start y 0
            // and last member y -3, the result is y 3.
            viewLastMemberPos = new Vector3(startScrollViewPos.x, startScrollViewPos.y + (startScrollViewPos.y - this.listMemebers[this.listMemebers.Count - 1].transform.position.y), startScrollViewPos.z);            
        }

        public void Reload()
        {
            foreach (var member in listMemebers)
            {
                member.GetComponent<SelectWeaponButtonController>().Reload();
            }
        }

        public void OnChildSelected(int childIndex)
        {
            SmartChildCenter(childIndex);
        }

        void SmartChildCenter(int childIndex)
        {
            // Only inner members are centred; the first and last are skipped. SelectWeapon passes
            // its weapon id here, so ids must match list positions.
            if (childIndex > 0 && childIndex < this.listMemebers.Count - 1)
            {                
                listMemebers[childIndex].GetComponent<SelectWeaponButtonController>().CenterOnList();
            }
        }

        public void UpdateLockStatusAllWeapon()
        {
            foreach (var member in listMemebers)
            {
                member.GetComponent<SelectWeaponButtonController>().CheckLockStatus();
            }
        }
    }
}
