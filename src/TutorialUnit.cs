/*
 * Base of the one-time tutorial steps. A step decides from its own saved flag whether it should
 * show, and saves that it was passed. While its object is active and the step should show, its
 * tutorial object (hand, bubble) is on screen and HasActiveTutorial tells the rest of the game that
 * a step is on screen, so the world map ignores the back key meanwhile. PassTutorial is wired in the
 * editor to the click that completes the step.
 */
using UnityEngine;

public abstract class TutorialUnit : MonoBehaviour
{
    [SerializeField] GameObject tutorialObject;

    public static bool HasActiveTutorial { get; protected set; }

    protected abstract void SaveTutorialPassed();

    protected abstract bool ShouldShowTutorial();

    protected virtual void OnEnable()
    {
        bool show = ShouldShowTutorial();
        tutorialObject.SetActive(show);
        if (show)
        {
            HasActiveTutorial = true;
        }
    }

    protected virtual void OnDisable()
    {
        if (tutorialObject.activeSelf)
        {
            HasActiveTutorial = false;
        }
    }

    public void PassTutorial()
    {
        if (!tutorialObject.activeSelf)
        {
            return;
        }
        SaveTutorialPassed();
        tutorialObject.SetActive(false);
        HasActiveTutorial = false;
    }
}
