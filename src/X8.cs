using UnityEngine;
using Gameplay;
using UnityEngine.UI;

/// <summary>
/// Each click raises the time scale by 2 and shows it as text; for example, 1 becomes 3, shown as
/// X3.
/// </summary>
public class X8 : MonoBehaviour {
    public Text speed;
    public void OnClick()
    {
        GameData.Instance.isTouchButton = true;
        Time.timeScale += 2f;
        speed.text = "X" + (int)Time.timeScale;
    }
}
