/*
 * The enemy paths of the map: each gate has Config.LineCount lanes. It also shows the shadow road
 * that previews where the next wave will come from.
 */
using UnityEngine;

namespace Gameplay
{
    public class LineManager : MonoBehaviour
    {
        /// <summary>One lane: its start, its path points and its length.</summary>
        public class LineData
        {
            public Vector3 Position;
            public Vector3[] Path;
            public float Length;
        }

        public static LineManager Current { get; set; }

        private void Awake()
        {
            Current = this;
        }

        public LineData GetLine(int gate, int lineIndex)
        {
            return null;
        }

        public void StartShadowRoad(bool haveFlyEnemy)
        {
        }

        public void StopShadowRoad()
        {
        }

        public void Reload()
        {
        }
    }
}
