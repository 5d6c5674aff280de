/*
 * Keeps a range-circle object on the position of the tower it is assigned to and moves it
 * off-screen once that tower is cleared. In the editor, when selected, it clones the maximum-range
 * circle into a translucent red minimum-range circle, or destroys it when the minimum range is
 * switched off.
 */
using UnityEngine;

public class TowerRangeController : MonoBehaviour
{

    public GameObject tower;
    public bool haveRangeAttackMin;
    public GameObject rangeAttackMax;
    public GameObject rangeAttackMin;

    public void Update()
    {
        if (null != tower)
        {
            this.transform.position = tower.transform.position;
        }
        else
        {
            // With no tower, HideRange(null) matches the null field, so the circle is moved
            // off-screen again on every frame.
            this.HideRange(null);
        }
    }

    public void OnDrawGizmosSelected()
    {
        if (haveRangeAttackMin)
        {
            if (null == rangeAttackMin && null != rangeAttackMax)
            {
                // The clone copies the maximum circle's components, including the
                // RangeCircleController that SetRangeAttackMin depends on.
                rangeAttackMin = Instantiate(rangeAttackMax);
                rangeAttackMin.transform.parent = this.transform;
                rangeAttackMin.name = "RangeAttackMin";
                rangeAttackMin.GetComponent<SpriteRenderer>().color = new Color(1.0f, 0.0f, 0.0f, 0.2f);
                rangeAttackMin.GetComponent<SpriteRenderer>().sortingLayerName = rangeAttackMax.GetComponent<SpriteRenderer>().sortingLayerName;
                // One step above the maximum circle's order, so the minimum circle draws over it.
                rangeAttackMin.GetComponent<SpriteRenderer>().sortingOrder = rangeAttackMax.GetComponent<SpriteRenderer>().sortingOrder + 1;
            }
        }
        else if (null != rangeAttackMin)
        {
            DestroyImmediate(rangeAttackMin);
        }
    }

    public void SetRangeAttackMax(float size)
    {
        rangeAttackMax.GetComponent<RangeCircleController>().Size = size;
    }

    public void SetRangeAttackMin(float size)
    {
        // Needs rangeAttackMin to have been created or assigned first.
        rangeAttackMin.GetComponent<RangeCircleController>().Size = size;
    }

    public void HideRange(GameObject towerInUse)
    {
        // Only the tower that currently owns the circle can hide it, so a call from another tower
        // leaves it in place.
        if (towerInUse == tower)
        {
            tower = null;
            this.transform.position = new Vector3(-100f, 100f, 0f);
        }
    }
}
