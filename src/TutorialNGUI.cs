/*
 * Lifts this UI element under a tutorial parent with a bubble, and later puts it back exactly
 * where it was. SetHightLight delays the lift by calling Invoke with the method's name.
 */
using UnityEngine;

public class TutorialNGUI : MonoBehaviour 
{
    [SerializeField] GameObject tutorialBubble;
    [SerializeField] Transform tutorialParent;
    Transform originalParent;
    int originalSiblingIndex;
    public void SetHightLight(float delay)
    {
        // The string must match SetHightlight exactly; that name differs only in letter case from
        // this method's name.
        Invoke("SetHightlight", delay);
    }
    public void SetHightlight()
    {
        // Parent and sibling index are saved before reparenting so SetNormal can restore the
        // order. Calling SetNormal without a prior lift passes a null parent.
        originalParent = transform.parent;
        originalSiblingIndex = transform.GetSiblingIndex();
        transform.SetParent(tutorialParent);
        tutorialBubble.SetActive(true);
        //NGUI recalculation refresh
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }

    public void SetNormal()
    {
        transform.SetParent(originalParent);
        transform.SetSiblingIndex(originalSiblingIndex);
        tutorialBubble.SetActive(false);

        //NGUI recalculation refresh
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }
}
