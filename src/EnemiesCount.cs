using Gameplay;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Shows the number of active enemies in a UI text, refreshed in Awake and again every frame.
/// </summary>
public class EnemiesCount : MonoBehaviour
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
        displayText.text = GameData.Instance.listActiveEnemy.Count.ToFixedString();
    }

}
