using Gameplay;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Shows the number of active towers in a UI text, refreshed in Awake and again every frame.
/// </summary>
public class TowersCount : MonoBehaviour
{
    [SerializeField]
    private Text displayText;

    public void Awake()
    {
        Refresh();
    }

    public void Update()
    {
        Refresh();
    }

    private void Refresh()
    {
        displayText.text = GameData.Instance.ListActiveTower.Count.ToFixedString();
    }

}
