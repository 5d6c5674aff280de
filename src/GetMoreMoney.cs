using UnityEngine;
using Gameplay;

/// <summary>
/// Button handler that flags a button touch and adds 100000 money.
/// </summary>
public class GetMoreMoney : MonoBehaviour {

    public void OnClick()
    {
        GameData.Instance.isTouchButton = true;
        GameData.Instance.Money += 100000;
    }
}
