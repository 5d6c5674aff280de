/*
 * Builds one gate marker per in-map start-wave button by cloning a template under the template's
 * own parent and binding each clone to its button.
 */
using Gameplay;
using UnityEngine;
using System.Collections.Generic;

namespace Gameplay
{
    public class GateIndicatorsManager : MonoBehaviour
    {
        [SerializeField] private GateIndicator indicatorProtype;

        private List<GateIndicator> indicators = new List<GateIndicator>();

        public void LateUpdate()
        {
            foreach (var button in CanvasController.Instance.InMapStartWaveButtonsManager.Buttons)
            {
                var indicator =
                    Instantiate(indicatorProtype, indicatorProtype.transform.parent);
                indicator.Initialize(button);
                indicators.Add(indicator);
            }

            // Disabling the component stops later LateUpdate calls, so the markers are built once,
            // after every Start and Update of the first active frame.
            enabled = false;
        }
    }
}
