/*
 * Creates the tower buttons at Awake, giving each its list index as the tower id. Reload and
 * UpdateLockStatusAllTower both call each button's Reload, which only rechecks towers that are
 * locked.
 */
using UnityEngine;

namespace WorldMap
{
    public class SelectTowerGroupController : GroupController
    {		
        // Use this for initialization
        void Awake()
        {
            InitMember();
        }

        [ContextMenu("Init")]
        void InitMemberEditor()
        {
            for (int i = 0; i < this.listMemebers.Count; i++)
            {
                SelectTowerButtonController memberTmp = this.listMemebers[i].GetComponent<SelectTowerButtonController>();
                memberTmp.InitEditor(i);
            }

        }

        void InitMember()
        {
            for (int i = 0; i < this.listMemebers.Count; i++)
            {
                SelectTowerButtonController memberTmp = this.listMemebers[i].GetComponent<SelectTowerButtonController>();
                // A member's list position becomes its tower id, so reordering the list changes
                // which tower each button shows.
                memberTmp.Init(i);
            }
        }

        internal void Reload()
        {
            foreach (var member in listMemebers)
            {
                member.GetComponent<SelectTowerButtonController>().Reload();
            }
        }

        public void UpdateLockStatusAllTower()
        {
            foreach (var member in this.listMemebers)
            {
                SelectTowerButtonController button = member.GetComponent<SelectTowerButtonController>();
                button.Reload();
            }
        }
    }
}
