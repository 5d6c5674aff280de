/*
 * Tints the top and bottom edge images once, in the first LateUpdate, with the two colors read
 * from the MapController found in the scene, then disables itself so the lookup does not repeat.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
    public class BlurEdgeController : MonoBehaviour
    {
        public Image TopEdge { get => topEdge; private set => topEdge = value; }
        public Image BottomEdge { get => bottomEdge; private set => bottomEdge = value; }

        [SerializeField] private Image topEdge;
        [SerializeField] private Image bottomEdge;

        [Space]
        [SerializeField] private List<Color> topColors = new List<Color>();
        [SerializeField] private List<Color> bottomColors = new List<Color>();

        public void LateUpdate()
        {
            SetColorForCurrentMap();
            
            // Disabling stops further LateUpdate calls, so the scene search and recolor run once
            // per enable.
            enabled = false;
        }

        void SetColor(Color topColor, Color bottomColor)
        {
            BottomEdge.color = bottomColor;
            TopEdge.color = topColor;
        }

        void SetColorForCurrentMap()
        {
            MapController mapPrefab = FindObjectOfType<MapController>();
            if (mapPrefab == null)
            {
                // The throw skips the disable below, so LateUpdate runs again next frame and
                // throws again until a map exists.
                throw new Exception("Map not found");
            }
            SetColor(mapPrefab.TopBlurEdgeColor, mapPrefab.BottomBlurEdgeColor);
        }
    }
}
