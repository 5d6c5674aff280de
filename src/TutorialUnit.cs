/*
 * Base of the one-time tutorial steps. A step decides from its own saved flag whether it should
 * show, and saves that it was passed. HasActiveTutorial tells the rest of the game that a step is
 * on screen, so the world map ignores the back key meanwhile.
 */
using UnityEngine;

public abstract class TutorialUnit : MonoBehaviour
{
    public static bool HasActiveTutorial { get; protected set; }

    protected abstract void SaveTutorialPassed();

    protected abstract bool ShouldShowTutorial();
}
