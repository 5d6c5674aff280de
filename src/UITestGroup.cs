using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the test config's zoom factor in a text field, updated every frame.
/// </summary>
public class UITestGroup : MonoBehaviour {

    public Text zoomFactorText;

    void Update()
    {
        zoomFactorText.text = Singleton<TestConfig>.Instance.ZoomFactor.ToString();
    }
}
