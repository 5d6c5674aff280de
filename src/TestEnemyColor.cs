/*
 * Tints a Spine enemy for testing: Start sets the skeleton's red component, and changeColor can
 * apply one color to named slots.
 */
using UnityEngine;
using Spine.Unity;
using System.Collections.Generic;

public class TestEnemyColor : MonoBehaviour {
    public List<string> slots = new List<string>();
    public Color color = new Color(0, 0, 0, 0.5f);

    void Start () {
        this.SetSkeletonRed();
    }

    private void changeColor()
    {
        SkeletonAnimation anim = this.GetComponent < SkeletonAnimation>();
        // Each listed name is matched against every slot's data name, so a name with no match
        // changes nothing.
        foreach (string name in slots)
        {
            foreach (Spine.Slot slot in anim.skeleton.slots)
            {
                if (name.Equals(slot.data.name))
                {
                    slot.R = color.r;
                    slot.G = color.g;
                    slot.B = color.b;
                    slot.A = color.a;
                }
            }
        }
        
    }

    private void SetSkeletonRed()
    {
        Spine.Skeleton skeleton = this.GetComponent<SkeletonAnimation>().skeleton;
        skeleton.r = 255;
    }
}
