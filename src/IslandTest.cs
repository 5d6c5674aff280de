using UnityEngine;

/// <summary>
/// Holds a group number and adds an empty Action entry to the component's context menu.
/// </summary>
public class IslandTest : MonoBehaviour {

    public int groupNo;

    [ContextMenu("Action")]
    void Action () {
	
	}
}
