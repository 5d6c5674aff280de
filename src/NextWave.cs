using UnityEngine;
using Gameplay;

/// <summary>
/// Button handler that flags a button touch, then starts the next wave through the gameplay
/// manager.
/// </summary>
public class NextWave : MonoBehaviour {

    public void  OnClick()
    {
        GameData.Instance.isTouchButton = true;
        SingletonMonoBehaviour<GameplayManager>.Instance.StartWave();
    }
}
