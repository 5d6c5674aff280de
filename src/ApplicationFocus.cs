using UnityEngine;
using UnityEngine.Events;
using Gameplay;

/// <summary>
/// Relays application focus changes, both gained and lost, to the assigned event unless the game is
/// over.
/// </summary>
public class ApplicationFocus : MonoBehaviour {

    public UnityEvent focusEvent = new UnityEvent();
    public void OnApplicationFocus(bool focus)
    {
        if (!GameData.Instance.IsGameOver)
        {
            focusEvent.Invoke();
        }
    }
}
